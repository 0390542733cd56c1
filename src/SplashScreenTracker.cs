/*
 * Once GSInitializedEvent arrives, this reports start and end load events for both asset IDs and
 * removes its handler. The four dispatches run back to back, so each start and end pair carries
 * the same frame's value: Time.time for the logo and time since level load for the splash screen.
 */
using UnityEngine;
using Analytics.Events;

public class SplashScreenTracker : MonoBehaviour {

	private const string VELVOVIK_LOGO_ASSET_ID = "velvovik_logo";
	private const string SPLASH_SCREEN_ASSET_ID = "splash_screen";

	private void Start() {
		GlobalState.EventService.Persistent.AddEventHandler<GSInitializedEvent>( OnGSInitialized );
	}

	private void OnGSInitialized() {
		GlobalState.EventService.RemoveEventHandler<GSInitializedEvent>( OnGSInitialized );

		GlobalState.EventService.Dispatch(
			new ItemLoadStartEvent( VELVOVIK_LOGO_ASSET_ID, Time.time ) );

		GlobalState.EventService.Dispatch(
			new ItemLoadStartEvent( SPLASH_SCREEN_ASSET_ID, Time.timeSinceLevelLoad ) );

		GlobalState.EventService.Dispatch(
			new ItemLoadEndEvent( VELVOVIK_LOGO_ASSET_ID, Time.time ) );

		GlobalState.EventService.Dispatch(
			new ItemLoadEndEvent( SPLASH_SCREEN_ASSET_ID, Time.timeSinceLevelLoad ) );
	}

}
