/*
 * Opens a live event's popup from its badge. Setup stores the key and reads the popup type from
 * that event's definition. LaunchPopup sends a click analytics event, then queues a config with
 * that type and key. Setup must run first.
 */
using UnityEngine;
using UI.Popup;
using Analytics.Events;

namespace LiveEvents.UI
{
    public class LiveEventPopupLauncher : MonoBehaviour
    {
        protected string eventKey;
        private PopupType popupType;

        public void Setup(string eventKey)
        {
            this.eventKey = eventKey;
            // The event is indexed directly, so the key must be present in the service's events
            // when Setup runs.
            popupType = GlobalState.LiveEventService.Events[eventKey].Definition.eventPopupType;
        }

        public void LaunchPopup()
        {
            SendClickEvent();
            GlobalState.PopupService.Enqueue(new LiveEventPopupConfig()
            {
                Type = popupType,
                eventKey = eventKey
            });
        }

        protected void SendClickEvent()
        {
            GlobalState.EventService.Dispatch(new AppItemClickedEvent(string.Format("event_badge-{0}", eventKey)));
        }
    }
}
