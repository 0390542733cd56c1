/*
 * Applies serialized position and scale overrides when the runningOnGooglePixel flag is set, and
 * otherwise removes itself.
 */
using UnityEngine;

public class GPXLTransformModifier : MonoBehaviour {

    [SerializeField] Vector2 uiPosition;
    [SerializeField] Vector3 localSpacePosition;
    [SerializeField] Vector3 scale = Vector3.one;

  void Start() {
    if (!GPXL.runningOnGooglePixel) {
      Destroy(this);
      return;
    }

    var rectTransform = GetComponent<RectTransform>();
    // UI objects get the 2D anchored position; other objects get the 3D local position. Both kinds
    // get the same scale.
    if (rectTransform != null) {
      rectTransform.anchoredPosition = uiPosition;
      rectTransform.localScale = scale;
    } else {
      transform.localPosition = localSpacePosition;
      transform.localScale = scale;
    }
  }
}
