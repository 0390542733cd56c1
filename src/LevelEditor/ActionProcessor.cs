namespace LevelEditor {
  /// <summary>
  /// A tool that takes the pointer's clicks and drags on the grid (IPointerClickHandler,
  /// IBeginDragHandler, IDragHandler and IEndDragHandler).
  /// </summary>
  public interface ActionProcessor {
  }
}
