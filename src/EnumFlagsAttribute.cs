using UnityEngine;
 
/// <summary>
/// Only tags a field as flags; the code shown defines no behaviour for it.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute 
{
	public EnumFlagsAttribute() {}
}
