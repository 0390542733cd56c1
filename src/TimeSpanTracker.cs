/*
 * Measures two loading spans with stopwatches and reports each as a LoadingTimesTrackingEvent in
 * milliseconds. GameStart_PlayEnabled runs from Start until EnableSplashButtonsEvent, paused while
 * the intro movie plays. HitPlay_FirstScene runs from InitPlayTracker until the first
 * LoadMapChunksEvent or SlideoutQueueCompleteEvent, after which the component destroys itself.
 */
using System.Diagnostics;
using UnityEngine;
using Analytics.Events;

public class TimeSpanTracker : MonoBehaviour {

	private Stopwatch hitPlayFirstSceneTime;
	private Stopwatch gameStartPlayEnabledTime;

	private void Start() {
		GlobalState.EventService.Persistent.AddEventHandler<LoadMapChunksEvent>( OnLoadMapChunks );
		GlobalState.EventService.Persistent.AddEventHandler<Slideout.SlideoutQueueCompleteEvent>( OnLoadMapChunks );
		GlobalState.EventService.AddEventHandler<IntroMoviePlayEvent>( OnPlayIntroMovie );
		GlobalState.EventService.AddEventHandler<IntroMovieEndEvent>( OnEndIntroMovie );
		GlobalState.EventService.AddEventHandler<EnableSplashButtonsEvent>( OnEnableSplashButtons );

		gameStartPlayEnabledTime = Stopwatch.StartNew();
	}

	/// <summary>
	/// InitPlayTracker must be called before either map event arrives, because OnLoadMapChunks
	/// reads this stopwatch.
	/// </summary>
	public void InitPlayTracker() {
		hitPlayFirstSceneTime = Stopwatch.StartNew();
	}

	/// <summary>
	/// Either event ends the span, and both handlers are removed so the other one cannot report
	/// again.
	/// </summary>
	private void OnLoadMapChunks() {
		GlobalState.EventService.RemoveEventHandler<LoadMapChunksEvent>( OnLoadMapChunks );
		GlobalState.EventService.RemoveEventHandler<Slideout.SlideoutQueueCompleteEvent>( OnLoadMapChunks );


		GlobalState.EventService.Dispatch( new LoadingTimesTrackingEvent( "HitPlay_FirstScene",
			hitPlayFirstSceneTime.ElapsedMilliseconds ) );

		Destroy( GetComponent<TimeSpanTracker>() );
	}

	private void OnPlayIntroMovie() {
		GlobalState.EventService.RemoveEventHandler<IntroMoviePlayEvent>( OnPlayIntroMovie );
		gameStartPlayEnabledTime.Stop();
	}

	private void OnEndIntroMovie() {
		GlobalState.EventService.RemoveEventHandler<IntroMovieEndEvent>( OnEndIntroMovie );
		// Stopwatch.Start resumes from the elapsed time it kept, so the time spent in the movie is
		// left out.
		gameStartPlayEnabledTime.Start();
	}

	private void OnEnableSplashButtons() {
		gameStartPlayEnabledTime.Stop();

		GlobalState.EventService.RemoveEventHandler<EnableSplashButtonsEvent>( OnEnableSplashButtons );

		GlobalState.EventService.Dispatch( new LoadingTimesTrackingEvent( "GameStart_PlayEnabled",
			gameStartPlayEnabledTime.ElapsedMilliseconds ) );
	}
}
