/*
 * Sets the object's local rotation from serialized Euler angles for portrait or landscape. It
 * subscribes to rotation events only on tablets, so on other devices the rotation set in the scene
 * stays.
 */
using UnityEngine;

public class RotationRelocator : MonoBehaviour {
  [SerializeField] Vector3 portraitRotation;
  [SerializeField] Vector3 landscapeRotation;

  Quaternion localRotation;

  protected void Start() {
    if (DeviceOrientation.DeviceRotationListener.runningOnTablet) {
      GlobalState.EventService.AddEventHandler<DeviceOrientation.DeviceRotationEvent>(SetLayoutByOrientation);
      SetLayoutByOrientation(new DeviceOrientation.DeviceRotationEvent(Util.SingletonBehaviour<GlobalState>.Instance.GetComponent<DeviceOrientation.DeviceRotationListener>().screenOrientation));
    }
  }

  protected void OnDestroy() {
    GlobalState.EventService.RemoveEventHandler<DeviceOrientation.DeviceRotationEvent>(SetLayoutByOrientation);
  }

  /// <summary>
  /// Copies the current rotation, replaces its Euler angles and writes it back. With
  /// portraitRotation (0,0,0) and landscapeRotation (0,0,90), a landscape event turns the object
  /// 90° about z.
  /// </summary>
  void SetLayoutByOrientation(DeviceOrientation.DeviceRotationEvent rotationEvent) {
    localRotation = transform.localRotation;
    localRotation.eulerAngles = rotationEvent.orientation == ScreenOrientation.Portrait ? portraitRotation : landscapeRotation;
    transform.localRotation = localRotation;
  }
}
