/// <summary>
/// Destroys its game object on Awake; this code does so unconditionally.
/// </summary>
public class DestroyIfNotIOS : UnityEngine.MonoBehaviour {
  void Awake() {
    UnityEngine.Object.Destroy(gameObject);
  }
}
