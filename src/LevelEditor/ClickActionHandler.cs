/*
 * Receives pointer drags and clicks on the editor surface and forwards each gesture to one of two
 * action processors. While the left or right Command key is held, the selection processor handles
 * the gesture; otherwise the default processor does. The processor for a drag is chosen at drag
 * start and kept until the drag ends. The handler also acts as the ClickContext passed to both
 * processors, exposing the manipulator, menu, container and selection. Start must run before
 * pointer events arrive, because it creates the processors.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Util;

namespace LevelEditor {
  public class ClickActionHandler : MonoBehaviour, ClickContext, IEndDragHandler, IPointerClickHandler, IDragHandler, IBeginDragHandler, ActionProcessor {

    [SerializeField] LevelManipulator manipulator;
    [SerializeField] RectTransform bubbleContainer;
    [SerializeField] global::LevelEditor.Menu.BubbleActionMenu contextMenu;
    [SerializeField] global::LevelEditor.Selection.EditorSelection selection;
    [SerializeField] RectTransform selectionBox;
    RectTransform rectTransform;
    /// <summary>
    /// Created in Start; null until then.
    /// </summary>
    ActionProcessor defaultProcessor;

    ActionProcessor selectionProcessor;
    /// <summary>
    /// Non-null only while a drag is in progress.
    /// </summary>
    ActionProcessor currentProcessor;

    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
      // Chosen once here so that pressing or releasing Command mid-drag does not switch
      // processors.
      currentProcessor = GetApplicableProcessor();
      ((IBeginDragHandler) currentProcessor).OnBeginDrag(eventData);
    }

    void IDragHandler.OnDrag(PointerEventData eventData) {
      if (currentProcessor != null) {
        ((IDragHandler) currentProcessor).OnDrag(eventData);
      }
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
      if (currentProcessor != null) {
        ((IEndDragHandler) currentProcessor).OnEndDrag(eventData);
        // Cleared so the click that can follow a drag, and the next drag, start fresh.
        currentProcessor = null;
      }
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
      // Skipped during a drag. Otherwise a click is routed by the current Command key state, like
      // a new gesture.
      if (currentProcessor == null) {
        ((IPointerClickHandler) GetApplicableProcessor()).OnPointerClick(eventData);
      }
    }

    public LevelManipulator Manipulator => manipulator;

    public global::LevelEditor.Menu.BubbleActionMenu Menu => contextMenu;

    public RectTransform Container => bubbleContainer;

    public RectTransform Transform => rectTransform;

    public global::LevelEditor.Selection.EditorSelection Selection => selection;

    protected void Start() {
      // Cached for the Transform property that processors read through the context.
      rectTransform = GetComponent<RectTransform>();

      defaultProcessor = new DefaultActionProcessor(this);
      selectionProcessor = new SelectionActionProcessor(this, selectionBox);
    }

    ActionProcessor GetApplicableProcessor() {
      var commandHeld = Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand);

      if (commandHeld) {
        return selectionProcessor;
      }

      return defaultProcessor;
    }

  }

}
