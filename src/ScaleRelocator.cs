using UnityEngine;

/// <summary>
/// Sets the object's local scale to a portrait or landscape value. It follows rotation events only
/// on tablets and leaves the scale from the scene on other devices.
/// </summary>
public class ScaleRelocator : MonoBehaviour {
  [SerializeField] Vector3 portraitScale;
  [SerializeField] Vector3 landscapeScale;

  protected void Start() {
    if (DeviceOrientation.DeviceRotationListener.runningOnTablet) {
      // Also applies the recorded orientation at once, so the scale is right before any rotation
      // happens.
      GlobalState.EventService.AddEventHandler<DeviceOrientation.DeviceRotationEvent>(SetLayoutByOrientation);
      SetLayoutByOrientation(new DeviceOrientation.DeviceRotationEvent(Util.SingletonBehaviour<GlobalState>.Instance.GetComponent<DeviceOrientation.DeviceRotationListener>().screenOrientation));
    }
  }

  protected void OnDestroy() {
    GlobalState.EventService.RemoveEventHandler<DeviceOrientation.DeviceRotationEvent>(SetLayoutByOrientation);
  }

  void SetLayoutByOrientation(DeviceOrientation.DeviceRotationEvent rotationEvent) {
    // Any non-Portrait orientation gets landscapeScale.
    transform.localScale = rotationEvent.orientation == ScreenOrientation.Portrait ? portraitScale : landscapeScale;
  }
}
