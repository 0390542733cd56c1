using System;

namespace Model
{
	/// <summary>
	/// One colour cycle (or die) of a puzzle.
	/// </summary>
	[Serializable]
	public class ColorCycleDefinition
	{
	}
}
