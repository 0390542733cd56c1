/*
 * Turns pointer events into a box selection. Begin drag stores the start in container-local
 * coordinates and shows the box, and each drag resizes it. End drag hides it, clears the selection
 * and adds every puzzle bubble whose cell position lies inside the box, then refreshes highlights.
 * The start field is shared, so the box is only right after OnBeginDrag has run.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace LevelEditor {
  /// <summary>
  /// The selection tool: dragging draws a box and selects the bubbles whose cells lie inside it;
  /// a click clears the selection.
  /// </summary>
  public class SelectionActionProcessor : ActionProcessor, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
    readonly ClickContext context;
    readonly RectTransform selectionBox;
    Vector2 start;

    public SelectionActionProcessor(ClickContext context, RectTransform selectionBox) {
      this.context = context;
      this.selectionBox = selectionBox;
    }

    public void OnPointerClick(PointerEventData eventData) {
      context.Selection.Clear();
    }

    public void OnBeginDrag(PointerEventData eventData) {
      start = ToLocal(eventData);
      selectionBox.gameObject.SetActive(true);
      ShowBox(start);
    }

    public void OnDrag(PointerEventData eventData) {
      ShowBox(ToLocal(eventData));
    }

    public void OnEndDrag(PointerEventData eventData) {
      var end = ToLocal(eventData);
      selectionBox.gameObject.SetActive(false);

      var selection = context.Selection;
      var manipulator = context.Manipulator;
      selection.Clear();
      foreach (var bubble in manipulator.Puzzle.Bubbles) {
        var position = manipulator.ToLocalPosition(bubble.X, bubble.Y);
        // Min and Max let the drag go in any direction, with inclusive edges: start (100,50) and
        // end (20,80) select a bubble at (60,60).
        if (position.x >= Mathf.Min(start.x, end.x) && position.x <= Mathf.Max(start.x, end.x)
            && position.y >= Mathf.Min(start.y, end.y) && position.y <= Mathf.Max(start.y, end.y)) {
          selection.Active.Add(bubble);
        }
      }
      selection.UpdateHighlights();
    }

    Vector2 ToLocal(PointerEventData eventData) {
      return eventData.position - (Vector2) context.Container.position;
    }

    void ShowBox(Vector2 end) {
      // The box is centred between the two corners: start (0,0) and end (-40,20) give centre
      // (-20,10) and size (40,20).
      selectionBox.anchoredPosition = (start + end) / 2;
      selectionBox.sizeDelta = new Vector2(Mathf.Abs(end.x - start.x), Mathf.Abs(end.y - start.y));
    }
  }
}
