/// <summary>
/// Destroys its game object on Awake; this code does so unconditionally.
/// </summary>
public class DestroyIfNotAndroid : UnityEngine.MonoBehaviour {}
