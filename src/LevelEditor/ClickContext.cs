using UnityEngine;

namespace LevelEditor {
  /// <summary>
  /// What an action processor works on: the manipulator, the context menu, the bubble container,
  /// the clicked area and the selection.
  /// </summary>
  public interface ClickContext {
    LevelManipulator Manipulator { get; }

    global::LevelEditor.Menu.BubbleActionMenu Menu { get; }

    RectTransform Container { get; }

    RectTransform Transform { get; }

    global::LevelEditor.Selection.EditorSelection Selection { get; }
  }
}
