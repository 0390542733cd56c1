/*
 * Lets bubbles selected in the editor be cut, copied and pasted. Copy stores a list of the active
 * selection, and Cut does the same, then deletes them through the deleter. Paste starts a new
 * manipulator action and refills the selection with clones at the stored positions. It then places
 * them and refreshes the highlights.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;
using LevelEditor.Manipulator;

namespace LevelEditor.Selection
{
    public sealed class SelectionClipboard : SelectionManipulator
    {
        [SerializeField] private LevelManipulator manipulator;
        [SerializeField] private SelectionDeleter deleter;

        private List<BubbleData> clipboard;

        public void Cut()
        {
            if (selection.Active.Count > 0)
            {
                Copy();
                deleter.Delete();
            }
        }

        public void Copy()
        {
            if (selection.Active.Count > 0)
            {
                // ToList makes a new list, so later changes to the selection's membership leave
                // the clipboard as it was.
                clipboard = selection.Active.ToList();
            }
        }

        public void Paste()
        {
            // Paste does nothing until a Copy or Cut has stored a list.
            if (clipboard != null)
            {
                manipulator.BeginNewAction();
                selection.Clear();
                foreach (BubbleData bubble in clipboard)
                {
                    selection.AddPrevious(bubble.X, bubble.Y);
                    selection.Active.Add(bubble.CloneAt(bubble.X, bubble.Y));
                }
                selection.Emplace(selection.Active);
                selection.UpdateHighlights();
            }
        }
    }
}
