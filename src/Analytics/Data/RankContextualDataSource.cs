/*
 * Supplies the rank key for task start and progress events. GetData passes the event to
 * GetDataForEventType, and GetTaskData carries the relay tag for both event types and defers to
 * the base class's per-kind overrides. Of those overrides, only PVP yields a value, the user's PVP
 * position.
 */
using Analytics.Events;

namespace Analytics.Data
{
    public sealed class RankContextualDataSource : BaseTaskContextualDataSource
    {
        private const string RANK = "rank";

        public RankContextualDataSource()
            : base()
        {
        }

        [DataProvider(RANK)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(RANK, typeof(TaskProgressEvent), typeof(TaskStartedEvent))]
        protected override object GetTaskData(BaseTaskEvent gameEvent)
        {
            return base.GetTaskData(gameEvent);
        }

        /// <summary>
        /// Quest tasks have no rank, so null is returned, as for the collection and live event
        /// tasks below.
        /// </summary>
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
            return null;
        }

        protected override object GetPVPData(BaseTaskEvent gameEvent)
        {
            return GlobalState.PVPService.User.Position;
        }
    }
}
