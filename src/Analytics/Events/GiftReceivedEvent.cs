/*
 * Gift event that adds a sender ID and an amount to the gift and request IDs held by
 * SocialGiftEvent.
 */
namespace Analytics.Events {

	public sealed class GiftReceivedEvent : SocialGiftEvent {
		
		public readonly string senderID;
		public readonly int amount;

		public GiftReceivedEvent(	string giftID,
									string senderID,
									int amount,
									string requestID ) : base( giftID, requestID ) {

			this.senderID = senderID;
			this.amount = amount;
		}

	}

}
