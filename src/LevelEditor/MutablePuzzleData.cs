/*
 * Makes a puzzle editable by replacing the base class's properties with same-named ones that write
 * the inherited fields directly.
 */
using Snoopy.Model;
using System.Collections.Generic;

namespace LevelEditor
{
    public class MutablePuzzleData : Model.PuzzleData
    {
        public MutablePuzzleData()
        {
        }

        public new IEnumerable<Model.BubbleData> Bubbles
        {
            get { return base.Bubbles; }
            // The sequence is copied into a new list, so later changes to the caller's source do
            // not reach the puzzle; null is stored as null.
            set { bubbles = (value != null) ? System.Linq.Enumerable.ToList(value) : null; }
        }

        public new BubbleQueueDefinition Queue
        {
            get { return base.Queue; }
            // Unlike Bubbles and Roll, this setter and those for Randoms, Cycles and Dice keep the
            // caller's reference rather than a copy.
            set { queue = value; }
        }

        public new List<Model.RandomBubbleDefinition> Randoms
        {
            get { return base.Randoms; }
            set { randoms = value; }
        }

        public new IEnumerable<Model.PuzzleData.RollPair> Roll
        {
            // This getter returns the field itself, unlike the others, which read through the base
            // property.
            get { return roll; }
            set { roll = (value != null) ? System.Linq.Enumerable.ToList(value) : null; }
        }

        public new List<Model.ColorCycleDefinition> Cycles
        {
            get { return base.Cycles; }
            set { cycles = value; }
        }

        public new List<Model.ColorCycleDefinition> Dice
        {
            get { return base.Dice; }
            set { dice = value; }
        }

        /// <summary>
        /// Gives read and write access to the inherited winRate field.
        /// </summary>
        public int WinRate
        {
            get { return winRate; }
            set { winRate = value; }
        }
    }
}
