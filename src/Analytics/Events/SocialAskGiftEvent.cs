/*
 * Gift event that adds an amount and a recipient ID; the constructor takes the amount before the
 * recipient.
 */
namespace Analytics.Events {

	public class SocialAskGiftEvent : SocialGiftEvent {
		
		public readonly string recipientID;
		public readonly int amount;

		public SocialAskGiftEvent( 	string giftID,
									int amount,
									string recipientID,
									string requestID ) : base( giftID, requestID ) {
			
			this.recipientID = recipientID;
			this.amount = amount;
		}

	}

}
