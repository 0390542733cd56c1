/*
 * Task event whose two constructors differ only in passing a quest rating to BaseTaskEvent.
 */
namespace Analytics.Events {

	public class TaskStartedEvent : BaseTaskEvent {

		public TaskStartedEvent( string taskID, TaskType taskType )
			: base( taskID, taskType ) {}

		public TaskStartedEvent( string taskID, TaskType taskType, Questing.QuestRatingType rating )
			: base( taskID, taskType, rating ) {}

	}

}
