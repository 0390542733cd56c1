/// <summary>
/// Has no Awake of its own, so unlike DestroyIfNotIOS it keeps its game object.
/// </summary>
public class DestroyIfNotAndroid : UnityEngine.MonoBehaviour {}
