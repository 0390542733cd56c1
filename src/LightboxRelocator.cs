/*
 * Picks which polygon set the Lightbox on the same object uses, decided in Start. A Google Pixel
 * with polygons set wins; an exact 1125x2436 screen in either orientation takes the iPhone X set,
 * or portrait if that is empty; tablets follow rotation events; all else gets portrait.
 */
using System.Collections.Generic;
using FTUE;
using DeviceOrientation;
using UnityEngine;

[RequireComponent(typeof(Lightbox))]
public class LightboxRelocator : MonoBehaviour {
  private Lightbox lightbox;

  [SerializeField]
  public List<Lightbox.PolyInfo> portraitPolygons = new List<Lightbox.PolyInfo>();
  [SerializeField]
  public List<Lightbox.PolyInfo> landscapePolygons = new List<Lightbox.PolyInfo>();
  [SerializeField]
  public List<Lightbox.PolyInfo> iPhoneXPolygons = new List<Lightbox.PolyInfo>();
  [SerializeField]
  public List<Lightbox.PolyInfo> googlePixel2XLPolygons = new List<Lightbox.PolyInfo>();

  protected void Start() {
    lightbox = GetComponent<Lightbox>();

    if (GPXL.runningOnGooglePixel && googlePixel2XLPolygons.Count != 0) {
      lightbox.SetPolygons(googlePixel2XLPolygons);
      return;
    }

    if ((Screen.width == 1125 && Screen.height == 2436) || (Screen.height == 1125 && Screen.width == 2436)) {
      lightbox.SetPolygons(iPhoneXPolygons.Count != 0 ? iPhoneXPolygons : portraitPolygons);
    } else if (DeviceRotationListener.runningOnTablet) {
      // The direct call below applies the current orientation now; the handler covers later
      // rotations.
      GlobalState.EventService.AddEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
      SetLayoutByOrientation(new DeviceRotationEvent(Util.SingletonBehaviour<GlobalState>.Instance.GetComponent<DeviceRotationListener>().screenOrientation));
    } else {
      lightbox.SetPolygons(portraitPolygons);
    }
  }

  protected void OnDestroy() {
    // Runs even when no handler was added, as on non-tablet devices.
    GlobalState.EventService.RemoveEventHandler<DeviceRotationEvent>(SetLayoutByOrientation);
  }

  private void SetLayoutByOrientation(DeviceRotationEvent rotationEvent) {
    // Only Portrait maps to the portrait polygons; any other orientation value, upside-down
    // portrait included, gets the landscape set.
    lightbox.SetPolygons(rotationEvent.orientation == ScreenOrientation.Portrait ? portraitPolygons : landscapePolygons);
  }
}
