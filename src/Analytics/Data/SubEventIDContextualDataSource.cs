/*
 * Supplies sub_event_id for task start and progress events. GetTaskData carries the relay tag for
 * both and defers to the base class's per-kind overrides: live events give a goal label built from
 * the event's threshold index, PVP gives the PVP group id, and quest and collection tasks give
 * null.
 */
using Analytics.Events;
using System;

namespace Analytics.Data
{
    public sealed class SubEventIDContextualDataSource : BaseTaskContextualDataSource
    {
        private const string SUB_EVENT_ID = "sub_event_id";

        public SubEventIDContextualDataSource()
            : base()
        {
        }

        [DataProvider(SUB_EVENT_ID)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(SUB_EVENT_ID, typeof(TaskProgressEvent), typeof(TaskStartedEvent))]
        protected override object GetTaskData(BaseTaskEvent gameEvent)
        {
            return base.GetTaskData(gameEvent);
        }

        protected override object GetQuestData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetCollectionSetData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetCollectionItemData(BaseTaskEvent gameEvent)
        {
            return null;
        }

        protected override object GetLiveEventData(BaseTaskEvent gameEvent)
        {
            // Example: a threshold index of 2 produces the string goal_2.
            return String.Format("goal_{0}", GetLiveEvent(gameEvent.TaskID).ThresholdIndex);
        }

        protected override object GetPVPData(BaseTaskEvent gameEvent)
        {
            return GlobalState.PVPService.Group.id;
        }
    }
}
