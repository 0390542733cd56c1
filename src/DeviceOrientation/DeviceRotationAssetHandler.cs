/*
 * Switches two sets of behaviours on and off to match the screen orientation. When the global
 * state exists, Start subscribes to rotation events and applies the orientation the listener has
 * already recorded. Each event disables one set and enables the other. Two serialized arrays hold
 * the fixed members of each set, and two public lists hold extra members. OnDestroy removes the
 * subscription.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DeviceOrientation {
  [ExecuteInEditMode]
  public sealed class DeviceRotationAssetHandler : MonoBehaviour {

    [SerializeField] MonoBehaviour[] portraitModeAssets;
    [SerializeField] MonoBehaviour[] landscapeModeAssets;
    /// <summary>
    /// Public so other code can add behaviours at run time. Start replaces these with new empty
    /// lists after the first layout, so only entries added afterwards are toggled by later events.
    /// </summary>
    [SerializeField] public List<MonoBehaviour> auxPortraitModeAssets;
    [SerializeField] public List<MonoBehaviour> auxLandscapeModeAssets;

    void Start() {
      // Without the global singleton there is nothing to subscribe to, and no layout is applied.
      if (Util.SingletonBehaviour<GlobalState>.Instance != null) {
        GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
        SetLayoutByOrientation(new DeviceRotationEvent(Util.SingletonBehaviour<GlobalState>.Instance.GetComponent<DeviceRotationListener>().screenOrientation));
      }

      auxPortraitModeAssets = new List<MonoBehaviour>();
      auxLandscapeModeAssets = new List<MonoBehaviour>();
    }

    void OnDestroy() {
      if (Util.SingletonBehaviour<GlobalState>.Instance != null) {
        GlobalState.EventService.RemoveEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
      }
    }

    /// <summary>
    /// Only Portrait counts as portrait; every other value, including LandscapeLeft, takes the
    /// landscape branch. Each branch disables the outgoing set before enabling the incoming one.
    /// </summary>
    void SetLayoutByOrientation(DeviceRotationEvent rotationEvent) {
      if (rotationEvent.orientation == ScreenOrientation.Portrait) {
        foreach (var asset in landscapeModeAssets) {
          asset.enabled = false;
        }

        foreach (var asset in auxLandscapeModeAssets) {
          asset.enabled = false;
        }

        foreach (var asset in portraitModeAssets) {
          asset.enabled = true;
        }

        foreach (var asset in auxPortraitModeAssets) {
          asset.enabled = true;
        }
      } else {
        foreach (var asset in portraitModeAssets) {
          asset.enabled = false;
        }

        foreach (var asset in auxPortraitModeAssets) {
          asset.enabled = false;
        }

        foreach (var asset in landscapeModeAssets) {
          asset.enabled = true;
        }

        foreach (var asset in auxLandscapeModeAssets) {
          asset.enabled = true;
        }
      }
    }

    /// <summary>
    /// False on any non-tablet, whatever its shape; on a tablet, a 2048×1536 screen gives true.
    /// </summary>
    public static bool OnLandscapeMode() {
      if (!DeviceRotationListener.runningOnTablet) {
        return false;
      }

      return Screen.height < Screen.width;
    }
  }

  /// <summary>
  /// Carries the orientation, already reduced to Portrait or LandscapeLeft by the listener that
  /// dispatches it.
  /// </summary>
  public sealed class DeviceRotationEvent : GameEvent {

    public ScreenOrientation orientation { get; private set; }

    public DeviceRotationEvent(ScreenOrientation screenOrientation) {
      orientation = screenOrientation;
    }
  }
}
