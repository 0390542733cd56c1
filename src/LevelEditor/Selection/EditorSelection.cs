using UnityEngine;

namespace LevelEditor.Selection
{
    /// <summary>
    /// The selected bubbles (Active) and the bubbles they were put over (Previous). The views of
    /// the active bubbles show their "Highlight" child.
    /// </summary>
    public class EditorSelection : MonoBehaviour
    {
        private const string HIGHLIGHT_NAME = "Highlight";

        [SerializeField] private LevelManipulator manipulator;

        private readonly SelectionBuffer active = new SelectionBuffer();
        private readonly SelectionBuffer previous = new SelectionBuffer();

        public SelectionBuffer Active
        {
            get { return active; }
        }

        public SelectionBuffer Previous
        {
            get { return previous; }
        }

        public void Clear()
        {
            active.Clear();
            previous.Clear();
            UpdateHighlights();
        }

        /// <summary>
        /// Remembers the bubble now at the position, if any.
        /// </summary>
        public void AddPrevious(int x, int y)
        {
            var bubble = manipulator.GetBubble(x, y);
            if (bubble != null)
            {
                previous.Add(bubble);
            }
        }

        /// <summary>
        /// Puts the buffer's bubbles into the puzzle, replacing the ones at their positions.
        /// </summary>
        public void Emplace(SelectionBuffer buffer)
        {
            buffer.Each(manipulator.PlaceBubble);
        }

        /// <summary>
        /// Puts the source's bubbles into the puzzle, except those at a position of the mask.
        /// </summary>
        public void EmplaceMasked(SelectionBuffer source, SelectionBuffer mask)
        {
            source.Each((bubble) =>
            {
                if (!mask.Contains(bubble.X, bubble.Y))
                {
                    manipulator.PlaceBubble(bubble);
                }
            });
        }

        public void UpdateHighlights()
        {
            foreach (var view in manipulator.Views)
            {
                var highlight = view.Value.transform.Find(HIGHLIGHT_NAME);
                if (highlight != null)
                {
                    highlight.gameObject.SetActive(IsActive(view.Key));
                }
            }
        }

        private bool IsActive(string key)
        {
            foreach (var bubble in active)
            {
                if (bubble.Key == key)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
