/*
 * Task event whose two constructors differ only in whether a quest rating is passed to
 * BaseTaskEvent.
 */
namespace Analytics.Events {

	public class TaskProgressEvent : BaseTaskEvent {

		public TaskProgressEvent( string taskID, TaskType taskType )
			: base( taskID, taskType ) {}

		public TaskProgressEvent( string taskID, TaskType taskType, Questing.QuestRatingType rating )
			: base( taskID, taskType, rating ) {}

	}

}
