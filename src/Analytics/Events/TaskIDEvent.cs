namespace Analytics.Events {

	/// <summary>
	/// An event that belongs to a task.
	/// </summary>
	public interface TaskIDEvent {
		string TaskID { get; }
	}

}
