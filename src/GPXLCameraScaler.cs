/*
 * Sets the attached camera's orthographic size to 3 when the runningOnGooglePixel flag is set, and
 * otherwise removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GPXLCameraScaler : MonoBehaviour {

  [SerializeField] bool scaleOnAwake = true;

  void Awake() {
    if (scaleOnAwake) {
      Scale();
    }
  }

  /// <summary>
  /// Can also be called by hand when scaleOnAwake is off.
  /// </summary>
  public void Scale() {
    if (!GPXL.runningOnGooglePixel) {
      Destroy(this);
      return;
    }

    GetComponent<Camera>().orthographicSize = 3f;
  }

}
