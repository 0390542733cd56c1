/*
 * Returns the time of a curve's last key; an empty curve throws.
 */
using UnityEngine;

public static class AnimationCurveExtensions {
  public static float EndTime(this AnimationCurve curve) {
    var keys = curve.keys;
    return keys[keys.Length - 1].time;
  }
}
