namespace Analytics.Events {

	/// <summary>
	/// The kind of task a task event is about.
	/// </summary>
	public enum TaskType {
		Quest,
		CollectionSet,
		CollectionItem,
		LiveEvent,
		PVP
	}

}
