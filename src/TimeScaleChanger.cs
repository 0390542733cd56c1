using UnityEngine;

/// <summary>
/// Switches game time between normal and double speed.
/// </summary>
public class TimeScaleChanger : MonoBehaviour {

  const float FAST_SCALE = 2f;

  public void ToggleTimeScale() {
    // Any scale not near 1, such as 2 or a paused 0, is reset to 1.
    ChangeTimeScale(Mathf.Approximately(Time.timeScale, 1f) ? FAST_SCALE : 1f);
  }

  public void ChangeTimeScale(float scale) {
    Time.timeScale = scale;
  }

}
