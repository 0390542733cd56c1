/*
 * Shows the time left in a live event as text, refreshed on each update tick. Setup stores the
 * event key and registers with the update service and for completion events. Both registrations
 * are dropped when the time runs out, when that event completes, or when the object is destroyed.
 */
using LiveEvents.Events;
using UnityEngine;
using UnityEngine.UI;
using Util;

namespace LiveEvents.UI
{
    public class LiveEventUITimer : MonoBehaviour, UpdateReceiver
    {
        [SerializeField] private Text timerText;

        private long previousRemaining;
        private string eventKey;

        /// <summary>
        /// The event is looked up on every read, so an event that is no longer in the service reads
        /// as zero time left.
        /// </summary>
        private long SecondsRemaining
        {
            get
            {
                var events = GlobalState.LiveEventService.Events;
                if (events.ContainsKey(eventKey))
                {
                    return events[eventKey].TimeRemaining;
                }
                return 0;
            }
        }

        public void Setup(LiveEvent currentEvent)
        {
            eventKey = currentEvent.ScheduleData.EventKey;
            GlobalState.UpdateService.Updates.Add(this);
            GlobalState.EventService.AddEventHandler<LiveEventCompleteEvent>(OnLiveEventComplete);
        }

        public void OnUpdate()
        {
            // At zero the text shows the reading for zero and the timer unregisters, so updates
            // stop.
            if (SecondsRemaining <= 0)
            {
                timerText.text = Util.DateTimeUtil.ReadableStringForUnixTimestamp(0);
                OnDestroy();
            }
            else if (SecondsRemaining != previousRemaining)
            {
                previousRemaining = SecondsRemaining;
                timerText.text = DateTimeUtil.ReadableStringForUnixTimestamp(SecondsRemaining);
            }
        }

        public void OnDestroy()
        {
            GlobalState.UpdateService.Updates.Remove(this);
            GlobalState.EventService.RemoveEventHandler<LiveEventCompleteEvent>(OnLiveEventComplete);
        }

        private void OnLiveEventComplete(LiveEventCompleteEvent gameEvent)
        {
            if (gameEvent.eventKey == eventKey)
            {
                OnDestroy();
            }
        }
    }
}
