namespace Analytics.Events {

	/// <summary>
	/// An event about a task of some kind, with an optional quest rating.
	/// </summary>
	public class BaseTaskEvent : GameEvent, TaskIDEvent {

		public readonly TaskType taskType;
		public readonly Questing.QuestRatingType rating;

		public BaseTaskEvent( string taskID, TaskType taskType ) {
			TaskID = taskID;
			this.taskType = taskType;
		}

		public BaseTaskEvent( string taskID, TaskType taskType, Questing.QuestRatingType rating )
			: this( taskID, taskType ) {
			this.rating = rating;
		}

		public string TaskID { get; private set; }

	}

}
