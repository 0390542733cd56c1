/*
 * Abstract request event that also carries a gift ID.
 */
namespace Analytics.Events {

	public abstract class SocialGiftEvent : SocialRequestEvent {

		public readonly string giftID;

		public SocialGiftEvent( string giftID, string requestID ) : base( requestID ) {
			this.giftID = giftID;
		}
	}

}
