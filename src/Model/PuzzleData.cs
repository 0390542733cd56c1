using System;
using System.Collections.Generic;
using Snoopy.Model;

namespace Model
{
	/// <summary>
	/// A puzzle's content: its bubbles, the shooter's queue, the random bubbles, the roll, the
	/// colour cycles and dice, and its win rate.
	/// </summary>
	[Serializable]
	public class PuzzleData
	{
		[Serializable]
		public class RollPair
		{
		}

		protected List<BubbleData> bubbles = new List<BubbleData>();

		protected BubbleQueueDefinition queue;

		protected List<RandomBubbleDefinition> randoms;

		protected List<RollPair> roll;

		protected List<ColorCycleDefinition> cycles;

		protected List<ColorCycleDefinition> dice;

		protected int winRate;

		public IEnumerable<BubbleData> Bubbles
		{
			get { return bubbles; }
		}

		public BubbleQueueDefinition Queue
		{
			get { return queue; }
		}

		public List<RandomBubbleDefinition> Randoms
		{
			get { return randoms; }
		}

		public List<ColorCycleDefinition> Cycles
		{
			get { return cycles; }
		}

		public List<ColorCycleDefinition> Dice
		{
			get { return dice; }
		}
	}
}
