using System.Collections.Generic;

namespace Analytics.Events {

	/// <summary>
	/// Sent when a login has finished and the user data came back, tagged with the entry point
	/// that led to it.
	/// </summary>
	public class SocialConnectEvent : SocialEvent {

		public readonly Dictionary<string, object> result;

		public SocialConnectEvent( Dictionary<string, object> result, string socialRef ) : base( socialRef ) {
			this.result = result;
		}
	}

}
