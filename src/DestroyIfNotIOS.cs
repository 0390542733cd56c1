/// <summary>
/// Destroys its game object on Awake, on every platform.
/// </summary>
public class DestroyIfNotIOS : UnityEngine.MonoBehaviour {
  void Awake() {
    UnityEngine.Object.Destroy(gameObject);
  }
}
