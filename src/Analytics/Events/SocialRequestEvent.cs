/*
 * Abstract base that holds the request ID shared by invite and gift events.
 */
namespace Analytics.Events {

	public abstract class SocialRequestEvent : GameEvent {
	
		public readonly string requestID;

		public SocialRequestEvent( string requestID ) {
			this.requestID = requestID;
		}

	}

}
