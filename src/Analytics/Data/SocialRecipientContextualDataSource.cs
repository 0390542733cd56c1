using Analytics.Events;

namespace Analytics.Data
{
	/// <summary>
	/// Adds the "recipient_id" key to the event data
	/// </summary>
	public sealed class SocialRecipientContextualDataSource : ContextualDataSource
	{
		private const string KEY = "recipient_id";

        /// <summary>
        /// Initializes a new instance of the <see cref="Analytics.Data.SocialRecipientContextualDataSource"/> class.
        /// </summary>
		public SocialRecipientContextualDataSource() : base()
		{
			
		}
	
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>The data.</returns>
        /// <param name="gameEvent">Game event.</param>
		[DataProvider(KEY)]
		protected override object GetData(GameEvent gameEvent)
		{
			return GetDataForEventType(gameEvent);
		}

		[ContextualDataRelay(KEY, typeof(SocialAskGiftEvent))]
		private object RecipientID(SocialAskGiftEvent gameEvent)
		{
			return gameEvent.recipientID;
		}

		[ContextualDataRelay(KEY, typeof(SocialSendGiftEvent))]
		private object RecipientID(SocialSendGiftEvent gameEvent)
		{
			return gameEvent.recipientID;
		}
		
		[ContextualDataRelay(KEY, typeof(SocialInviteEvent))]
		private object RecipientID(SocialInviteEvent gameEvent)
		{
			return gameEvent.recipientID;
		}
	}
}
