using UnityEngine;

/// <summary>
/// Tells an iPhone X by its 1125x2436 screen, in either orientation.
/// </summary>
public class iPhoneXAssetHandler {
  public static bool runningOnIphoneX {
    get {
      return (Screen.width == 1125 && Screen.height == 2436) ||
             (Screen.width == 2436 && Screen.height == 1125);
    }
  }
}
