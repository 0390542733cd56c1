namespace Analytics.Events {

	/// <summary>
	/// An item the player bought, for the task it belongs to.
	/// </summary>
	public sealed class GameItemBuyEvent : GameEvent, TaskIDEvent {

		public GameItemBuyEvent( string taskID ) {
			TaskID = taskID;
		}

		public string TaskID { get; private set; }

	}

}
