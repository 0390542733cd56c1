using LevelEditor.Manipulator;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LevelEditor {
  /// <summary>
  /// The default tool: a click applies the manipulator's current action at the clicked cell, a
  /// drag applies it at every cell it passes as one undoable action. The Edit action opens the
  /// context menu of the bubble clicked instead.
  /// </summary>
  public class DefaultActionProcessor : ActionProcessor, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
    readonly ClickContext context;

    public DefaultActionProcessor(ClickContext context) {
      this.context = context;
    }

    public void OnPointerClick(PointerEventData eventData) {
      context.Manipulator.BeginNewAction();
      Perform(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData) {
      context.Manipulator.BeginNewAction();
      Perform(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
      Perform(eventData);
    }

    public void OnEndDrag(PointerEventData eventData) {
    }

    void Perform(PointerEventData eventData) {
      var manipulator = context.Manipulator;
      var position = manipulator.ToGridPosition(eventData.position - (Vector2) context.Container.position);

      if (manipulator.ActionType == ManipulatorActionType.Edit) {
        var bubble = manipulator.GetBubble(position.X, position.Y);
        if (bubble != null) {
          context.Menu.Open(bubble);
        }
      } else {
        manipulator.Perform(position);
      }
    }
  }
}
