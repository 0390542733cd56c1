using UnityEngine;
 
/// <summary>
/// Only tags a field as flags; nothing in the game gives it behaviour.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute 
{
	public EnumFlagsAttribute() {}
}
