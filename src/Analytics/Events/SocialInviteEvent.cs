/*
 * Request event that names the invited recipient next to the request ID.
 */
namespace Analytics.Events {

	public class SocialInviteEvent : SocialRequestEvent {

		public readonly string recipientID;

		public SocialInviteEvent( string recipientID, string requestID ) : base( requestID ) {
			this.recipientID = recipientID;
		}
	}

}
