using UnityEngine;

/// <summary>
/// Disables the game object this script is attached to.
/// </summary>
public class HideIfNotDebug : MonoBehaviour
{
    /// <summary>
    /// Disables the game object this script is attached to, unless this is a debug build.
    /// </summary>
    void Start()
    {
        if (!Debug.isDebugBuild)
        {
            gameObject.SetActive(false);
        }
    }
}
