/*
 * Checks the analytics trackers that run at startup and around the first play. They cover load
 * events sent when the backend starts, loading-time events for reaching the map and enabling the
 * splash buttons, and Kochava events matched from definitions. The counts taken in field
 * initializers mark where this run's events begin in the shared tracked and fired lists, so Skip
 * reads only events from this run. LoadingTimes returns a live list that fills as
 * LoadingTimesTrackingEvent is dispatched.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Analytics.Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TrackingTests : GameTest
	{
		// Field initializers run before the base constructor starts the game.
		private readonly int firstTracked = gs.GS.Api.Analytics.TrackedEvents.Count;
		private readonly int firstFired = Kochava.FiredEvents.Count;
		/// <summary>
		/// Started before the game, so its elapsed time bounds from above any span measured since
		/// startup.
		/// </summary>
		private readonly Stopwatch sinceStart = Stopwatch.StartNew();

		private List<LoadingTimesTrackingEvent> LoadingTimes()
		{
			var sent = new List<LoadingTimesTrackingEvent>();
			GlobalState.EventService.AddEventHandler<LoadingTimesTrackingEvent>(sent.Add);
			return sent;
		}

		[Fact]
		public void SplashScreenTrackerSendsItsLoadEventsOnceTheBackendStarts()
		{
			GlobalState.EventService.Dispatch(new GSInitializedEvent());

			var sent = gs.GS.Api.Analytics.TrackedEvents.Skip(firstTracked).Where(e => e.Name.StartsWith("ItemLoad")).ToList();
			// Two items each report a start and then an end, all once GSInitializedEvent has been
			// dispatched.
			Assert.Equal(new[] { "ItemLoadStartEvent", "ItemLoadStartEvent", "ItemLoadEndEvent", "ItemLoadEndEvent" }, sent.Select(e => e.Name));
		}

		[Fact]
		public void TimeSpanTrackerSendsHitPlayFirstSceneOnceAndGoes()
		{
			var sent = LoadingTimes();
			var tracker = Object.FindObjectOfType<TimeSpanTracker>();
			tracker.InitPlayTracker();
			GlobalState.EventService.Dispatch(new LoadMapChunksEvent());
			GlobalState.EventService.Dispatch(new Slideout.SlideoutQueueCompleteEvent());
			// One frame after both events, the tracker has removed its object from the scene, as
			// the last assertion checks.
			PlayerLoop.Step();

			Assert.Equal("HitPlay_FirstScene", sent.Single().item);
			Assert.True(sent[0].timeSpan >= 0);
			Assert.Null(Object.FindObjectOfType<TimeSpanTracker>());
		}

		[Fact]
		public void SlideoutQueueCompleteAlsoEndsHitPlayFirstScene()
		{
			var sent = LoadingTimes();
			Object.FindObjectOfType<TimeSpanTracker>().InitPlayTracker();
			GlobalState.EventService.Dispatch(new Slideout.SlideoutQueueCompleteEvent());
			// In the reverse order the event is still sent exactly once, and already during
			// Dispatch, since no frame is run here.
			GlobalState.EventService.Dispatch(new LoadMapChunksEvent());

			Assert.Equal("HitPlay_FirstScene", sent.Single().item);
		}

		[Fact]
		public void GameStartPlayEnabledLeavesOutTheIntroMovie()
		{
			var sent = LoadingTimes();
			GlobalState.EventService.Dispatch(new IntroMoviePlayEvent());
			// 150 ms of intro movie that the play-enabled span must leave out.
			Thread.Sleep(150);
			GlobalState.EventService.Dispatch(new IntroMovieEndEvent());
			GlobalState.EventService.Dispatch(new EnableSplashButtonsEvent());
			// The second enable sends no second event.
			GlobalState.EventService.Dispatch(new EnableSplashButtonsEvent());

			Assert.Equal("GameStart_PlayEnabled", sent.Single().item);
			// The span is at most the time since start minus the 150 ms of movie.
			Assert.True(sent[0].timeSpan <= sinceStart.ElapsedMilliseconds - 150);
		}

		[Fact]
		public void KochavaFiresTheDefinitionsThatMatch()
		{
			// The splash screen's load end at startup matched its test values; the logo's did not.
			Assert.Equal(new[] { "splash_screen_loaded" }, Kochava.FiredEvents.Skip(firstFired).Select(e => e.Key));

			GlobalState.EventService.Dispatch(new VolumeChangedEvent(VolumeChangedEvent.SOUND_ID, "0"));
			GlobalState.EventService.Dispatch(new VolumeChangedEvent(VolumeChangedEvent.MUSIC_ID, "1"));
			GlobalState.EventService.Dispatch(new VolumeChangedEvent(VolumeChangedEvent.MUSIC_ID, "0"));
			GlobalState.EventService.Dispatch(new LevelUpEvent());

			// Skipping one more passes over splash_screen_loaded. The sound change to 0 and the
			// music change to 1 fire nothing, while the music change to 0 fires music_off with
			// value game_music.
			var fired = Kochava.FiredEvents.Skip(firstFired + 1).ToList();
			Assert.Equal(new[] { "music_off", "level_up" }, fired.Select(e => e.Key));
			Assert.Equal("game_music", fired[0].Value);
		}
	}
}
