/*
 * Supplies task_id by reading TaskID straight from the event, with no per-kind split. One relay
 * method covers task, popup click, item buy and bonus events, all taken as TaskIDEvent.
 */
using Analytics.Events;

namespace Analytics.Data
{
    public sealed class TaskIDContextualDataSource : ContextualDataSource
    {
        private const string TASK_ID = "task_id";

        public TaskIDContextualDataSource()
            : base()
        {
        }

        [DataProvider(TASK_ID)]
        protected override object GetData(GameEvent gameEvent)
        {
            return GetDataForEventType(gameEvent);
        }

        [ContextualDataRelay(TASK_ID, typeof(TaskProgressEvent), typeof(TaskStartedEvent), typeof(AppPopupClickedEvent), typeof(GameItemBuyEvent), typeof(BonusReceivedEvent))]
        private object GetTaskData(TaskIDEvent gameEvent)
        {
            return gameEvent.TaskID;
        }
    }
}
