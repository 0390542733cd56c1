/*
 * Dispatches a LevelStartEvent through the global event service when this object is destroyed.
 */
using UnityEngine;

public class SignalLevelStart : MonoBehaviour
{
    protected void OnDestroy()
    {
        GlobalState.EventService.Dispatch(new LevelStartEvent());
    }
}
