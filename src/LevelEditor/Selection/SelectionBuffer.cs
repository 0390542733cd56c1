/*
 * Keeps the selection's bubbles in a list, in the order they were added. Add appends without
 * checking whether the bubble or its cell is already held. Contains matches by grid cell, not by
 * object, which is how EditorSelection.EmplaceMasked skips masked positions. Clearing or adding
 * while Each or an enumeration runs over the list fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Model;

namespace LevelEditor.Selection
{
    /// <summary>
    /// A set of bubbles of the selection, in the order they were added.
    /// </summary>
    public class SelectionBuffer : IEnumerable<BubbleData>
    {
        private readonly List<BubbleData> bubbles = new List<BubbleData>();

        public int Count
        {
            get { return bubbles.Count; }
        }

        public void Add(BubbleData bubble)
        {
            bubbles.Add(bubble);
        }

        public void Clear()
        {
            bubbles.Clear();
        }

        public void Each(Action<BubbleData> action)
        {
            bubbles.ForEach(action);
        }

        /// <summary>
        /// True if any held bubble sits at cell (x, y), whatever its type; an empty buffer gives
        /// false.
        /// </summary>
        public bool Contains(int x, int y)
        {
            return bubbles.Exists(b => b.X == x && b.Y == y);
        }

        public IEnumerator<BubbleData> GetEnumerator()
        {
            return bubbles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
