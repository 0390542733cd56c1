/*
 * Supplies tot_time for task progress events as elapsed time: the current Unix time minus the
 * moment the task began. The base GetTaskData routes to the per-kind override, and each picks its
 * own start point: a quest's start date, a collection set's surfaced time, the surfaced time of
 * the set holding an item, or a live event's start date. PVP gives null.
 */
using Analytics.Events;
using System.Linq;
using Util;

namespace Analytics.Data
{
    public sealed class TotalTimeContextualDataSource : BaseTaskContextualDataSource
    {
        private const string TOTAL_TIME = "tot_time";

        public TotalTimeContextualDataSource()
            : base()
        {
        }

        [DataProvider(TOTAL_TIME)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(TOTAL_TIME, typeof(TaskProgressEvent))]
        protected override object GetTaskData(BaseTaskEvent gameEvent)
        {
            return base.GetTaskData(gameEvent);
        }

        protected override object GetQuestData(BaseTaskEvent gameEvent)
        {
            // Quests are looked up by the event's rating value, not by its TaskID.
            return GetTotalTime(GlobalState.QuestService.Quests[gameEvent.rating].StartDate);
        }

        protected override object GetCollectionSetData(BaseTaskEvent gameEvent)
        {
            return GetTotalTime(GlobalState.Collectables.GetSetInfo(gameEvent.TaskID).SurfacedAt);
        }

        protected override object GetCollectionItemData(BaseTaskEvent gameEvent)
        {
            Service.CollectablesService collectables = GlobalState.Collectables;
            // An item event only names the item, so the owning set is found by searching all sets;
            // an item that no set holds has no time.
            Collectables.SetInfo set = collectables.Sets.FirstOrDefault(s => s.Items.Any(i => i.ID == gameEvent.TaskID));
            return set != null ? GetTotalTime(set.SurfacedAt) : null;
        }

        protected override object GetLiveEventData(BaseTaskEvent gameEvent)
        {
            return GetTotalTime(GetLiveEvent(gameEvent.TaskID).StartDate);
        }

        /// <summary>
        /// Example: a current Unix time of 1600 and a date of 1000 give 600, so the date has to use
        /// the same scale as GetUnixTime.
        /// </summary>
        private object GetTotalTime(long date)
        {
            return DateTimeUtil.GetUnixTime() - date;
        }

        protected override object GetPVPData(BaseTaskEvent gameEvent)
        {
            return null;
        }
    }
}
