using UnityEngine;

/// <summary>
/// Tells a Google Pixel XL, for example "Google Pixel 2 XL", whose screen some components lay out
/// with their own values.
/// </summary>
public static class GPXL {
  public static bool runningOnGooglePixel {
    get { return SystemInfo.deviceModel.StartsWith("Google Pixel") && SystemInfo.deviceModel.EndsWith("XL"); }
  }
}
