/*
 * SocialEvent that SocialEventDispatcher dispatches when an FB login begins.
 */
namespace Analytics.Events {

	public class SocialConnectStartEvent : SocialEvent {

		public SocialConnectStartEvent( string socialRef ) : base( socialRef ) {}

	}

}
