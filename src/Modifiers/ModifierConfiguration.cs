using System.Collections.Generic;

namespace Modifiers
{
	/// <summary>
	/// What the modifiers change in a puzzle: how many bubbles of each type it holds, and the
	/// colour lists of its dice.
	/// </summary>
	public class ModifierConfiguration
	{
		public Dictionary<BubbleType, int> Counts = new Dictionary<BubbleType, int>();

		public List<List<BubbleColor>> Dice = new List<List<BubbleColor>>();
	}
}
