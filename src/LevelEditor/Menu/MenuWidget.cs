using Model;
using UnityEngine;

namespace LevelEditor.Menu
{
    /// <summary>
    /// A panel of the context menu that edits one part of a bubble; the menu shows the valid ones
    /// by SortOrder.
    /// </summary>
    public interface MenuWidget
    {
        int SortOrder { get; }

        bool IsValidFor(BubbleData bubble);

        GameObject CreateWidget(BubbleData bubble);
    }
}
