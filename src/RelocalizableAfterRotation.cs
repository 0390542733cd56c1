/*
 * Moves a UI element under a different parent and anchored position for portrait or landscape. It
 * only changes when Relocate is called.
 */
using UnityEngine;

public class RelocalizableAfterRotation : MonoBehaviour {

  [SerializeField] RectTransform portraitParent;
  [SerializeField] Vector2 portraitPosition;
  [SerializeField] RectTransform landscapeParent;
  [SerializeField] Vector2 landscapePosition;

  RectTransform rectTransform;

  void Awake() {
    // Cached in Awake so Relocate can use it.
    rectTransform = GetComponent<RectTransform>();
  }

  /// <summary>
  /// A null parent keeps the current parent, but the anchored position is still applied. It is set
  /// after reparenting, so it is measured against the new parent.
  /// </summary>
  public void Relocate(ScreenOrientation orientation) {
    if (orientation == ScreenOrientation.Portrait) {
      if (portraitParent != null) {
        transform.SetParent(portraitParent);
      }

      rectTransform.anchoredPosition = portraitPosition;
    } else {
      if (landscapeParent != null) {
        transform.SetParent(landscapeParent);
      }

      rectTransform.anchoredPosition = landscapePosition;
    }
  }
}
