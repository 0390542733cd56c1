namespace Analytics.Events {

	/// <summary>
	/// A bonus the player was given, by reward type and amount.
	/// </summary>
	public sealed class BonusReceivedEvent : GameEvent, TaskIDEvent {

		public readonly string type;
		public readonly int amount;

		public BonusReceivedEvent( string type, int amount, string taskID = null, string sku = null ) {
			this.type = type;
			this.amount = amount;
			TaskID = taskID;
			SKU = sku;
		}

		public string TaskID { get; private set; }
		public string SKU { get; private set; }

	}

}
