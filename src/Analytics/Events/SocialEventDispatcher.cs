/*
 * Links social clicks to FB login analytics by remembering which socialRef started the login. A
 * click stores its ref. When a login begins, SocialConnectStartEvent is dispatched with that ref,
 * or with "auto_connect" for an auto login. When a login completes, the configured user data is
 * fetched and SocialConnectEvent is dispatched with the result and the same ref.
 */
using UnityEngine;

namespace Analytics.Events {

	public class SocialEventDispatcher : MonoBehaviour {

		private const string AUTO_CONNECT = "auto_connect";

		/// <summary>
		/// This stays null until a click or an auto login sets it, and it is never cleared, so a
		/// later manual login reuses the last value.
		/// </summary>
		private string loginSocialRef;

		private void Start() {
			Service.EventService eventService = GlobalState.EventService;

			eventService.Persistent.AddEventHandler<SocialClickEvent>
				( OnSocialClick );

			eventService.Persistent.AddEventHandler<Social.FBLoginBeginEvent>
				( OnFBLoginBegin );

			eventService.Persistent.AddEventHandler<Social.FBLoginEvent>
				( OnFBLogin );
		}

		private void OnSocialClick( SocialClickEvent gameEvent ) {
			loginSocialRef = gameEvent.socialRef;
		}

		private void OnFBLoginBegin( Social.FBLoginBeginEvent gameEvent ) {
			if( gameEvent.isAutoLogin ) {
				loginSocialRef = AUTO_CONNECT;
			}

			GlobalState.EventService.Dispatch( new SocialConnectStartEvent( loginSocialRef ) );
		}

		private void OnFBLogin( Social.FBLoginEvent gameEvent ) {
			GlobalState.Instance.Services.Get<Service.FBService>().GetUserData
				( GlobalState.Instance.Config.social.userAnalyticsData, 
					( System.Collections.Generic.Dictionary<string, object> result ) => {
				GlobalState.EventService.Dispatch( new SocialConnectEvent( result, loginSocialRef ) );
			});
		}
	}

}
