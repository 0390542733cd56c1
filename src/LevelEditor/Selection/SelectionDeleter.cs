/*
 * Deletes the active selection as one editor action, removing each bubble by grid position through
 * a single reused DeleteBubbleAction. It then calls EmplaceMasked with the previous and active
 * buffers and clears the selection.
 */
using UnityEngine;

namespace LevelEditor.Selection
{
    public sealed class SelectionDeleter : SelectionManipulator
    {
        [SerializeField] private LevelManipulator manipulator;

        private Manipulator.DeleteBubbleAction deleter = new Manipulator.DeleteBubbleAction();

        public void Delete()
        {
            manipulator.BeginNewAction();
            Remove(selection.Active);
            selection.EmplaceMasked(selection.Previous, selection.Active);
            selection.Clear();
        }

        private void Remove(SelectionBuffer buffer)
        {
            buffer.Each((bubble) =>
            {
                deleter.Perform(manipulator, new GridPosition(bubble.X, bubble.Y));
            });
        }
    }
}
