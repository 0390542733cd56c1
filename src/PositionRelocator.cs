/*
 * Moves the object to a portrait or landscape local position, following rotation events on
 * tablets. Non-tablets get the portrait position once. When the runningOnGooglePixel flag is set,
 * or the screen is exactly 1125×2436 in either orientation, the position is left unchanged and
 * nothing is subscribed.
 */
using DeviceOrientation;
using UnityEngine;

public class PositionRelocator : MonoBehaviour {
  [SerializeField] Vector3 portraitPosition;
  [SerializeField] Vector3 landscapePosition;

  protected void Start() {
    if (GPXL.runningOnGooglePixel) {
      return;
    }

    var width = Screen.width;
    var height = Screen.height;
    if ((width == 1125 && height == 2436) ||
        (width == 2436 && height == 1125)) {
      return;
    }

    if (DeviceRotationListener.runningOnTablet) {
      GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
      SetLayoutByOrientation(new DeviceRotationEvent(Util.SingletonBehaviour<GlobalState>.Instance.GetComponent<DeviceRotationListener>().screenOrientation));
    } else {
      transform.localPosition = portraitPosition;
    }
  }

  protected void OnDestroy() {
    // Runs even when Start returned early and never subscribed.
    GlobalState.EventService.RemoveEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
  }

  void SetLayoutByOrientation(DeviceRotationEvent rotationEvent) {
    // Any orientation other than Portrait takes the landscape position.
    transform.localPosition = rotationEvent.orientation == ScreenOrientation.Portrait ? portraitPosition : landscapePosition;
  }
}
