/*
 * Classifies the device as tablet or phone from its screen aspect ratio, and on tablets turns on
 * auto-rotation and reports orientation changes. Awake records the starting orientation, reduced
 * to Portrait or LandscapeLeft, and sets the static tablet flag. It then defers enabling rotation
 * to the next frame. While rotation is enabled, Update polls the screen every frame. It dispatches
 * a DeviceRotationEvent through the global event service only when the reduced orientation
 * changes. The static flag is shared by the relocator components, which subscribe only when it is
 * true.
 */
using UnityEngine;
using Util;

namespace DeviceOrientation {
  public class DeviceRotationListener : MonoBehaviour {

    public ScreenOrientation screenOrientation {
      get; set;
    }

    /// <summary>
    /// Static, so it reflects the most recently initialized listener.
    /// </summary>
    public static bool runningOnTablet {
      get; private set;
    }

    /// <summary>
    /// Gates the per-frame polling; stays false on non-tablets because SetRotationActive returns
    /// early there.
    /// </summary>
    bool rotationEnabled;

    /// <summary>
    /// GlobalState adds the listener at the game's start.
    /// </summary>
    void Awake() {
      Initialize();
      TryToEnableTabletMode();
    }

    public void Initialize() {
      if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
        screenOrientation = ScreenOrientation.LandscapeLeft;
      } else {
        screenOrientation = ScreenOrientation.Portrait;
      }

      // Short side over long side at or below 0.7 counts as a phone: 1080×1920 gives 0.5625, so
      // phone; 1536×2048 gives 0.75, so tablet.
      if ((screenOrientation == ScreenOrientation.Portrait && (float) Screen.width / (float) Screen.height <= 0.7f) ||
        (screenOrientation == ScreenOrientation.LandscapeLeft && (float) Screen.height / (float) Screen.width <= 0.7f)) {
        runningOnTablet = false;
        return;
      }

      runningOnTablet = true;

      // Overrides the aspect test: a device with this flag set is never treated as a tablet.
      if (GPXL.runningOnGooglePixel) {
        runningOnTablet = false;
      }
    }

    public void TryToEnableTabletMode() {
      if (!runningOnTablet) {
        return;
      }

      // Runs a frame later, after Awake has finished; until then rotation stays disabled.
      FrameUtil.OnNextFrame(() => {
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        SetRotationActive(true);
      });
    }

    void Update() {
      if (!runningOnTablet || !rotationEnabled) {
        return;
      }

      CheckDeviceOrientation();
    }

    /// <summary>
    /// Does nothing on non-tablets. Disabling clears every auto-rotate flag and locks the screen to
    /// the last recorded orientation, so the layout stays where it is.
    /// </summary>
    public void SetRotationActive(bool active) {
      if (!runningOnTablet) {
        return;
      }

      rotationEnabled = active;

      if (rotationEnabled) {
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        runningOnTablet = true;
        // Checks at once so a change made while rotation was off is reported without waiting for
        // Update.
        CheckDeviceOrientation();
      } else {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = screenOrientation;
      }
    }

    void CheckDeviceOrientation() {
      ScreenOrientation currentOrientation = Screen.orientation;

      // LandscapeRight maps to LandscapeLeft and PortraitUpsideDown to Portrait, so flipping
      // within the same axis raises no event.
      if (currentOrientation == ScreenOrientation.LandscapeLeft || currentOrientation == ScreenOrientation.LandscapeRight) {
        currentOrientation = ScreenOrientation.LandscapeLeft;
      } else {
        currentOrientation = ScreenOrientation.Portrait;
      }

      if (currentOrientation != screenOrientation) {
        screenOrientation = currentOrientation;
        GlobalState.EventService.Dispatch(new DeviceRotationEvent(screenOrientation));
      }
    }

  }
}
