using UnityEngine;

namespace GoldenHeart.UI
{
    /// <summary>
    /// Used to dispatch the golden heart receive event.
    /// </summary>

    public class GoldenHeartReceiveEventDispatcher : MonoBehaviour
    {
        /// <summary>
        /// Public so it can be wired to an animation event or UnityEvent in the editor; each call
        /// sends a fresh event.
        /// </summary>
        public void DispatchGoldenHeartReceiveEvent()
        {
            GlobalState.EventService.Dispatch<GoldenHeartReceiveEvent>(new GoldenHeartReceiveEvent());
        }
    }
}
