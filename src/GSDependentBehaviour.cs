/*
 * Runs the subclass's Initialize at Start. If that throws, it waits for a GSInitializedEvent,
 * unsubscribes, and runs Initialize at end of frame when waitForServices is set, otherwise
 * immediately.
 */
using UnityEngine;

public abstract class GSDependentBehaviour : MonoBehaviour
{
    [SerializeField]
    private bool waitForServices = true;

    void Start()
    {
        try
        {
            this.Initialize();
        }
        catch
        {
            // Any exception is treated as not ready yet, so a retry waits for the event.
            GlobalState.EventService.AddEventHandler<GSInitializedEvent>(this.OnGSInitialized);
        }
    }

    private void OnDestroy()
    {
        GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>(this.OnGSInitialized);
    }

    private void OnGSInitialized()
    {
        GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>(this.OnGSInitialized);

        if (waitForServices)
        {
            Util.FrameUtil.AtEndOfFrame(Initialize);
        }
        else
        {
            Initialize();
        }
    }

    protected abstract void Initialize();
}
