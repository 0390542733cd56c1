using UnityEngine;

/// <summary>
/// Disables the game object this script is attached to.
/// </summary>
public class HideIfNotDebug : MonoBehaviour
{
    /// <summary>
    /// Disables the game object this script is attached to.
    /// </summary>
    void Start()
    {
        // Always hides the object on its first frame, whatever the build.
        gameObject.SetActive(false);
    }
}
