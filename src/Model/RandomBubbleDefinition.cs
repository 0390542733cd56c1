using System;

namespace Model
{
	/// <summary>
	/// One random bubble choice of a puzzle.
	/// </summary>
	[Serializable]
	public class RandomBubbleDefinition
	{
	}
}
