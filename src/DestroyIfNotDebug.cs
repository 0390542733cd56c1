/// <summary>
/// Destroys its own game object in Awake on every build, unconditionally.
/// </summary>
public class DestroyIfNotDebug : UnityEngine.MonoBehaviour {
  void Awake() {
    UnityEngine.Object.Destroy(gameObject);
  }
}
