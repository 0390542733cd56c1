using Analytics.Events;

namespace Analytics.Data
{
	/// <summary>
	/// A contextual source for task events: GetTaskData hands the event to the hook for its kind
	/// of task.
	/// </summary>
	public abstract class BaseTaskContextualDataSource : ContextualDataSource
	{
		protected virtual object GetTaskData(BaseTaskEvent gameEvent)
		{
			switch (gameEvent.taskType)
			{
				case TaskType.Quest:
					return GetQuestData(gameEvent);
				case TaskType.CollectionSet:
					return GetCollectionSetData(gameEvent);
				case TaskType.CollectionItem:
					return GetCollectionItemData(gameEvent);
				case TaskType.LiveEvent:
					return GetLiveEventData(gameEvent);
				case TaskType.PVP:
					return GetPVPData(gameEvent);
			}
			return null;
		}

		protected abstract object GetQuestData(BaseTaskEvent gameEvent);

		protected abstract object GetCollectionSetData(BaseTaskEvent gameEvent);

		protected abstract object GetCollectionItemData(BaseTaskEvent gameEvent);

		protected abstract object GetLiveEventData(BaseTaskEvent gameEvent);

		protected abstract object GetPVPData(BaseTaskEvent gameEvent);

		/// <summary>
		/// The live event a task id names: live events are kept by their task id.
		/// </summary>
		protected LiveEvents.LiveEvent GetLiveEvent(string taskID)
		{
			return GlobalState.LiveEventService.Events[taskID];
		}
	}
}
