using System.Collections.Generic;

namespace Reaction
{
	/// <summary>
	/// Bubbles to pop together, after Delay seconds unless Paused.
	/// </summary>
	public class PopReaction
	{
		public PopReaction(Bubble bubble)
			: this(new List<Bubble> { bubble })
		{
		}

		public PopReaction(List<Bubble> bubbles)
		{
			Bubbles = bubbles;
		}

		public List<Bubble> Bubbles { get; private set; }

		public bool Paused { get; set; }

		public float Delay { get; set; }
	}
}
