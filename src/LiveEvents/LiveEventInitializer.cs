/*
 * Base component for objects spawned from a definition's eventPrefab; LiveEvent's constructor
 * calls Initialize on each one found on the instance. It remembers the event key and listens for
 * that event's completion. On completion it marks itself completed, stops listening and, when
 * destroyOnComplete is set, destroys its GameObject.
 */
using UnityEngine;

namespace LiveEvents
{
    public class LiveEventInitializer : MonoBehaviour
    {
        [SerializeField]
        private bool destroyOnComplete = true;
        protected string eventKey;
        protected bool isEventCompleted;

        /// <summary>
        /// Looked up by key on each access instead of keeping the LiveEvent passed to Initialize.
        /// </summary>
        protected LiveEvent LiveEvent
        {
            get
            {
                return GlobalState.LiveEventService.Events[eventKey];
            }
        }

        public virtual void Initialize(LiveEvent liveEvent)
        {
            eventKey = liveEvent.ScheduleData.EventKey;
            GlobalState.EventService.Persistent.AddEventHandler<Events.LiveEventCompleteEvent>(OnLiveEventComplete);
        }

        protected virtual void OnDestroy()
        {
            GlobalState.EventService.RemoveEventHandler<Events.LiveEventCompleteEvent>(OnLiveEventComplete);
        }

        private void OnLiveEventComplete(Events.LiveEventCompleteEvent gameEvent)
        {
            if (gameEvent.eventKey == eventKey)
            {
                isEventCompleted = true;
                GlobalState.EventService.RemoveEventHandler<Events.LiveEventCompleteEvent>(OnLiveEventComplete);
                if (destroyOnComplete && this.gameObject != null)
                {
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
    }
}
