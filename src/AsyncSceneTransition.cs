using UnityEngine;

/// Async scene transition.
/// <summary>
/// Asynchronouse scene worker.
/// </summary>
public class AsyncSceneTransition : MonoBehaviour
{
    /// <summary>
    /// Triggers the scene transition.
    /// </summary>
    public void TriggerSceneTransition()
    {
        // Only permits the transition; when it happens is up to the scene service.
        GlobalState.SceneService.AllowTransition();
    }
}
