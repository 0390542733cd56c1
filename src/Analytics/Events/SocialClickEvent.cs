/*
 * Concrete SocialEvent; SocialEventDispatcher stores its socialRef for the next login.
 */
namespace Analytics.Events {

	public class SocialClickEvent : SocialEvent {

		public SocialClickEvent( string socialRef ) : base( socialRef ) {}

	}

}
