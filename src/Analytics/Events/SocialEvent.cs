/*
 * Abstract base that keeps a readonly socialRef string for its subclasses.
 */
namespace Analytics.Events {

	public abstract class SocialEvent : GameEvent {

		public readonly string socialRef;

		protected SocialEvent( string socialRef ) {
			this.socialRef = socialRef;
		}
	}

}
