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

		/// <summary>
		/// A gift from the inbox: type is the message type ("adminGift"), giftType what it gave ("coins").
		/// </summary>
		public BonusReceivedEvent( string type, string giftType, int amount ) : this( type, amount ) {
			this.giftType = giftType;
		}

		public readonly string giftType;

		public string TaskID { get; private set; }
		public string SKU { get; private set; }

	}

}
