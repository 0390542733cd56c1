/*
 * Tests of the live-event service. Each test builds schedule entries with Run and may overwrite
 * the saved user state and restart. It then publishes the schedule and loads the map, and drives
 * rounds by dispatching level-load, bubble-pop and round-end events. The runs list belongs to one
 * test instance: Run appends to it and GoToMap assigns it to the config, so every Run call in a
 * test comes before GoToMap. Restart writes the JSON file before starting the player, so the game
 * reads it at startup. Assertions read the service's event map, the user's saved event state and
 * the popup service's shown and queued popups.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics.Events;
using LiveEvents;
using LiveEvents.Events;
using LiveEvents.LevelUpChallenge.Events;
using LiveEvents.LevelUpChallenge.UI.Rewards;
using LiveEvents.Model;
using LiveEvents.UI;
using Questing;
using Registry;
using UI.Popup;
using UnityEngine;
using Util;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test schedules its own runs of the shipped events, then loads the map and plays rounds as the game would.
	/// </summary>
	public class LiveEventTests : SavedStateTest
	{
		/// <summary>
		/// A blockade of type Popups. The level-up challenge test adds it so the reward-claim popup
		/// can be read from the queue, and removes it before closing the shown popup.
		/// </summary>
		private class PopupBlock : Blockade
		{
			public BlockadeType BlockadeType { get { return BlockadeType.Popups; } }
		}

		/// <summary>
		/// GoToMap assigns this list object itself to the config, not a copy.
		/// </summary>
		private readonly List<ScheduleData> runs = new List<ScheduleData>();

		/// <summary>
		/// Seconds. Run subtracts 86400 from an end time, and a run ending at Now + 3600 reports
		/// roughly 3600 seconds remaining.
		/// </summary>
		private static long Now { get { return DateTimeUtil.GetUnixTime(); } }

		private static Service.LiveEventService Tracker { get { return GlobalState.LiveEventService; } }

		/// <summary>
		/// Null when no popup is up, as the level-cap test asserts.
		/// </summary>
		private static Popup Shown { get { return GlobalState.PopupService.Current; } }

		// A run of a shipped event ending at end, one threshold (a heart each) per amount.
		private ScheduleData Run(string id, long end, int minimumLevel, params int[] amounts)
		{
			// One reward array is shared by every threshold of the run, and each grants one heart.
			// For example, claiming thresholds 2 and 4 at progress 5 adds two hearts.
			var rewards = new[] { new ThresholdData.RewardInfo { reward = "hearts", amount = 1 } };
			// The run opens a day before its end, so an end of Now - 100 gives a run that is
			// already over, and Now + 3600 gives one live for another hour. Run("popBubbles", Now
			// + 3600, 1, 5, 10) yields thresholds 5 and 10.
			var run = new ScheduleData { eventID = id, startDate = end - 86400, endDate = end, minimumLevel = minimumLevel, maximumLevel = 100,
				thresholds = amounts.Select(amount => new ThresholdData { amount = amount, rewards = rewards }).ToList() };
			runs.Add(run);
			return run;
		}

		// Starts the game again on the saved state, first replaced by json if given.
		private static void Restart(string json = null)
		{
			// With null the saved state is left as the game wrote it, so Restart() alone reloads
			// the game's own save.
			if (json != null)
			{
				File.WriteAllText(Path.Combine(Application.persistentDataPath, "UserState.json"), json);
			}
			// The test fails here if the player cannot start on that state.
			Assert.True(Host.Player.Start());
		}

		private static string SavedPopBubbles(ScheduleData run, string more = "")
		{
			// Builds a save with max level 10 and an active popBubbles entry at progress 7 that
			// ends with the run. more is spliced in right after that entry, inside activeEvents.
			// By closing activeEvents itself with "},", it can also add sibling sections such as
			// completedEvents, which the final "}}}" then closes.
			return "{\"maxLevel\":10,\"liveEvents\":{\"activeEvents\":{\"popBubbles\":{\"eventID\":\"popBubbles\",\"endDate\":" + run.endDate + ",\"progress\":7}" + more + "}}}";
		}

		private void GoToMap()
		{
			// The config receives the runs before the transition, so the scene load sees them.
			GlobalState.Instance.Config.liveEvent.scheduledEvents = runs;
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Run(2);
		}

		/// <summary>
		/// A round is one pre-level-load event, then pops bubble-cleared events (null bubble, Pop
		/// death), then the round end with the given result. The pops fall between the start and
		/// the end of the round.
		/// </summary>
		private static void PlayRound(LevelResult result, int pops)
		{
			GlobalState.EventService.Dispatch(new PreLevelLoadedEvent());
			for (int i = 0; i < pops; i++)
			{
				GlobalState.EventService.Dispatch(new BubbleClearedEvent(null, BubbleDeathType.Pop));
			}
			GlobalState.EventService.Dispatch(new RoundEndEvent(result, 0));
		}

		private static void Pause()
		{
			// Pausing is simulated by sending OnApplicationPause(true) to the global state's
			// object. The tests use it both to save state and to bring up event popups in the map.
			PlayerLoop.SendMessage(GlobalState.Instance.gameObject, "OnApplicationPause", true);
		}

		[Fact]
		public void ScheduledRunsSurfaceOnASceneLoadWithTheSavedOnes()
		{
			// Of the five runs, only ended (saved as active) and live (saved with progress) should
			// surface.
			var ended = Run("popBubbles", Now - 100, 1, 20);
			var live = Run("winStreak", Now + 3600, 1, 5);
			var done = Run("levelUpChallenge", Now + 3600, 1, 3);
			Run("levelUpChallenge", Now - 100, 1, 3);
			Run("popBubbles", Now + 7200, 50, 20);
			Restart(SavedPopBubbles(ended, ",\"winStreak\":{\"eventID\":\"winStreak\",\"endDate\":" + live.endDate + ",\"progress\":1},\"" + live.EventKey + "\":{\"progress\":2}},"
				+ "\"completedEvents\":{\"" + done.EventKey + "\":true"));
			GoToMap();

			// Left out: the challenge listed as completed, the ended challenge with no save, and
			// the popBubbles run needing level 50 (the save's max level is 10). The keys come in
			// the order ended, then live.
			Assert.Equal(new[] { ended.EventKey, live.EventKey }, Tracker.Events.Keys);
			// The ended run keeps the progress of 7 read from the save.
			Assert.Equal(7, Tracker.Events[ended.EventKey].Progress);
			Assert.Equal(2, Tracker.Events[live.EventKey].Progress);
		}

		[Fact]
		public void RoundEndsAddTheGoalsCountCappedAtTheTargetAndFrozenOnceComplete()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 5, 10);
			var progressed = Record<TaskProgressEvent>();
			GoToMap();
			var liveEvent = Tracker.Events[pop.EventKey];

			PlayRound(LevelResult.Win, 3);
			PlayRound(LevelResult.Lose, 2);
			// The lost round adds nothing while the definition's progressOnLose is false.
			Assert.Equal(3, liveEvent.Progress);
			liveEvent.Definition.progressOnLose = true;
			// With progressOnLose set, the quit round counts: 3 + 4 = 7.
			PlayRound(LevelResult.Quit, 4);
			PlayRound(LevelResult.Win, 9);
			PlayRound(LevelResult.Win, 1);

			// The win of 9 would give 16 but is capped at the last threshold, 10. The last win of
			// 1 changes nothing once the run is complete.
			Assert.Equal(10, liveEvent.Progress);
			// Three progress events: the first win, the quit and the capping win. The lost round
			// and the round after completion send none.
			Assert.Equal(3, progressed.Count);
		}

		[Fact]
		public void EventStateIsSavedAndReadBack()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 2, 4, 8);
			var streak = Run("winStreak", Now + 3600, 1, 3);
			// This max level at map load is read back as StartedAtLevel 12.
			GlobalState.User.maxLevel = 12;
			GoToMap();
			PlayRound(LevelResult.Win, 3);
			// Progress 3 has reached only the first threshold (2), so after claiming the threshold
			// index is 1.
			Tracker.ClaimAllRewards();
			Tracker.Events[pop.EventKey].SendViewedAnalytics();
			Pause();
			// Completion comes after the pause, yet the restarted game still drops the win streak
			// and reports it complete.
			Tracker.Events[streak.EventKey].CompleteEvent();
			long startedAt = Tracker.Events[pop.EventKey].StartDate;

			Restart();
			GoToMap();

			var liveEvent = Tracker.Events[pop.EventKey];
			// Progress, threshold index, start time, saved end date, first-run flag (false after
			// the viewed analytics) and start level all survive the restart.
			Assert.Equal(new object[] { 3, 1, startedAt, pop.endDate, false, 12L },
				new object[] { liveEvent.Progress, liveEvent.ThresholdIndex, liveEvent.StartDate, GlobalState.User.events.activeEvents[pop.EventKey].endDate, liveEvent.IsFirstRun, liveEvent.StartedAtLevel });
			Assert.False(Tracker.Events.ContainsKey(streak.EventKey));
			Assert.True(GlobalState.User.events.IsComplete(streak));
		}

		[Fact]
		public void AGlobalEventSendsItsUnsentCountAndTakesTheServerTotal()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 100);
			GlobalState.Instance.Config.liveEventData.events["popBubbles"].global = true;
			// The server-side counter for this event key holds 40 before the map loads.
			Model.AsyncOp.UniversalCounterOp.Update(pop.EventKey, 40, response => { });
			GoToMap();

			PlayRound(LevelResult.Win, 3);
			var saved = GlobalState.User.events.activeEvents[pop.EventKey];
			// The 3 pops wait in the saved entry as unsent progress until the server answers.
			Assert.Equal(3L, saved.offlineProgress);
			// A round before the answer sends only its own count, not the 3 still on the way.
			PlayRound(LevelResult.Win, 2);
			PlayerLoop.Run(1);

			// 40 on the server plus the 3 and the 2 gives 45, and the unsent count is back to 0
			// once the total arrives.
			Assert.Equal(45, Tracker.Events[pop.EventKey].Progress);
			Assert.Equal(0L, saved.offlineProgress);
		}

		[Fact]
		public void AnEndedRunCompletesOnTheCountdownAndClosingItsPopupEndsIt()
		{
			var ended = Run("popBubbles", Now - 100, 1, 20);
			var live = Run("winStreak", Now + 3600, 1, 5);
			Restart(SavedPopBubbles(ended));
			var completed = Record<LiveEventCompleteEvent>();
			GoToMap();
			// The map badge reads the time left each frame, which keeps the countdown running.
			Assert.True(PlayerLoop.RunUntil(() => Tracker.Events[live.EventKey].TimeRemaining <= 3600 && completed.Count > 0, 30));

			// Only the run whose end had passed raises a completion event.
			Assert.Equal(new[] { ended.EventKey }, completed.Select(e => e.eventKey));
			// The live run's countdown has moved by at most ten seconds.
			Assert.InRange(Tracker.Events[live.EventKey].TimeRemaining, 3590, 3600);
			// The shown popup belongs to the ended run, and closing it removes that run and
			// records it as complete.
			Assert.Equal(ended.EventKey, ((LiveEventPopupConfig)Shown.Config).eventKey);
			Shown.Close();
			Assert.Equal(new[] { live.EventKey }, Tracker.Events.Keys);
			Assert.True(GlobalState.User.events.IsComplete(ended));
		}

		[Fact]
		public void PausingInTheMapQueuesEachEventsPopupsOnceAndClosingAnEndedOneEndsIt()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 2);
			var streak = Run("winStreak", Now + 3600, 1, 3);
			GoToMap();

			Pause();
			Pause();
			// The shown popup is gathered with the queued ones so that every pending popup is
			// checked.
			var popups = new[] { Shown.Config }.Concat(GlobalState.PopupService.Queue);
			// After two pauses there are exactly two popups, both for popBubbles, and none for the
			// win streak.
			Assert.Equal(new[] { pop.EventKey, pop.EventKey }, popups.Select(config => ((LiveEventPopupConfig)config).eventKey));
			Shown.Close();
			Shown.Close();

			// Two pops reach popBubbles' only threshold of 2, completing it. The next pause and
			// close remove it and leave the win streak.
			PlayRound(LevelResult.Win, 2);
			Pause();
			Shown.Close();
			Assert.Equal(new[] { streak.EventKey }, Tracker.Events.Keys);
			Assert.True(GlobalState.User.events.IsComplete(pop));
		}

		[Fact]
		public void ClaimingAllRewardsGrantsEachReachedThresholdAndShowsItsRewardPopup()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 2, 4, 8);
			GoToMap();
			PlayRound(LevelResult.Win, 5);
			// Read after the round so that only the claim's hearts are measured.
			long hearts = GlobalState.User.purchasables.hearts.quantity;
			var bonuses = Record<BonusReceivedEvent>();
			var started = Record<TaskStartedEvent>();

			Tracker.ClaimAllRewards();

			// Progress 5 reaches thresholds 2 and 4 but not 8, so two hearts are granted.
			Assert.Equal(hearts + 2, GlobalState.User.purchasables.hearts.quantity);
			// Each grant raises a bonus event whose type is the reward name prefixed with
			// "event_".
			Assert.Equal(new[] { "event_hearts", "event_hearts" }, bonuses.Select(bonus => bonus.type));
			Assert.Equal(2, started.Count);
			Assert.Equal(2, Tracker.Events[pop.EventKey].ThresholdIndex);
			// Each claimed threshold adds one reward popup, shown or queued.
			Assert.Equal(new[] { PopupType.Reward, PopupType.Reward }, new[] { Shown.Config }.Concat(GlobalState.PopupService.Queue).Select(config => config.Type));
		}

		[Fact]
		public void TheLevelUpChallengeClaimsReachedTiersAfterTheAvatarMovesAndEndsOnCompletion()
		{
			var challenge = Run("levelUpChallenge", Now + 3600, 1, 1, 2);
			GlobalState.User.maxLevel = 40;
			GoToMap();
			// A level-up challenge that is running is exposed as the current challenge.
			Assert.Same(Tracker.Events[challenge.EventKey], Tracker.CurrentLevelUpChallenge);
			var claimed = Record<LevelUpChallengeRewardClaimedEvent>();
			var completed = Record<LevelUpChallengeCompleteEvent>();
			var block = new PopupBlock();
			GlobalState.Blockade.Add(block);

			PlayRound(LevelResult.Win, 0);
			GlobalState.EventService.Dispatch(new AvatarDoneMovingEvent());
			GlobalState.EventService.Dispatch(new AvatarDoneMovingEvent());
			// Despite two avatar-move events, a single claim popup, for tier index 0, waits in the
			// queue.
			Assert.Equal(0, ((LevelUpChallengeRewardClaimPopupConfig)GlobalState.PopupService.Queue.Single()).threshold);
			Assert.Single(claimed);

			// The user state is replaced before any level-up: the start level keeps its offset (0) from the max level.
			GlobalState.User.maxLevel = 60;
			GlobalState.EventService.Dispatch(new FinishUserStateChangeEvent());
			Assert.Equal(60, Tracker.CurrentLevelUpChallenge.StartedAtLevel);

			PlayRound(LevelResult.Win, 0);
			Pause();
			GlobalState.PopupService.RemovePopupByType(PopupType.LevelUpChallengeRewardClaim);
			GlobalState.Blockade.Remove(block);
			// The queued claim popup and the block are cleared first. Closing the popup shown
			// after the pause then gives the one completion event and clears the current
			// challenge.
			Shown.Close();
			Assert.Single(completed);
			Assert.Null(Tracker.CurrentLevelUpChallenge);
		}

		[Fact]
		public void OneUserStateReplacementShiftsTheChallengesStartLevelOnceWhateverTheEventsRunning()
		{
			Run("popBubbles", Now + 3600, 1, 50);
			Run("winStreak", Now + 3600, 1, 5);
			Run("levelUpChallenge", Now + 3600, 1, 5);
			GlobalState.User.maxLevel = 40;
			GoToMap();
			GlobalState.User.maxLevel = 45;
			GlobalState.EventService.Dispatch(new FinishUserStateChangeEvent());
			// The challenge began at 40 with max level 40, an offset of 0. Moving to 45 gives 45,
			// so the shift is applied once even with three events running.
			Assert.Equal(45, Tracker.CurrentLevelUpChallenge.StartedAtLevel);
		}

		[Fact]
		public void AnEventsDriverPrefabIsBoundToItAndGoesOnItsCompletion()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 5);
			GoToMap();
			PlayerLoop.Run(2);
			// Found after the extra frames.
			var driver = Object.FindObjectOfType<LiveEventInitializer>();

			GlobalState.EventService.Dispatch(new LiveEventCompleteEvent("other_1"));
			PlayerLoop.Run(1);
			// Unity's == null is also true for a destroyed object, so this shows the driver
			// outlived another key's completion.
			Assert.True(driver != null);
			GlobalState.EventService.Dispatch(new LiveEventCompleteEvent(pop.EventKey));
			PlayerLoop.Run(1);
			// Completion of its own event key destroys the driver within a frame.
			Assert.True(driver == null);
		}

		[Fact]
		public void QueriesFindEventsAndAPendingLossTakesOneWinStreakPoint()
		{
			var pop = Run("popBubbles", Now + 3600, 1, 50);
			var streak = Run("winStreak", Now + 3600, 1, 5);
			var challenge = Run("levelUpChallenge", Now + 3600, 1, 5);
			// A loss pending at map load.
			GlobalState.User.normalLoseLevel = true;
			GoToMap();
			// With no points to take, the pending loss leaves the streak at 0 and clears the flag.
			Assert.Equal(0, Tracker.GetWinStreak().Progress);
			Assert.False(GlobalState.User.normalLoseLevel);
			// End-of-level queries return popBubbles, and a query for the Win quest type returns
			// the level-up challenge.
			Assert.Same(Tracker.Events[pop.EventKey], Tracker.GetEndOfLevelEvent());
			Assert.Same(Tracker.Events[challenge.EventKey], Tracker.GetEventByType(QuestType.Win));
			Assert.Same(Tracker.Events[streak.EventKey], Tracker.GetWinStreak());
			Assert.True(Tracker.CanShowEvents());

			PlayRound(LevelResult.Win, 0);
			PlayRound(LevelResult.Win, 0);
			GlobalState.User.normalLoseLevel = true;
			Restart();
			GoToMap();
			// Two wins gave 2, and the loss pending at restart takes one point, leaving 1.
			Assert.Equal(1, Tracker.GetWinStreak().Progress);
			GlobalState.Instance.Config.liveEvent.enabled = false;
			// Disabling live events in the config turns CanShowEvents off.
			Assert.False(Tracker.CanShowEvents());
		}

		[Fact]
		public void AChallengeThatWouldEndPastTheLevelCapIsNotCurrentAndShowsNoPopup()
		{
			// Tiers of 1 and 30 levels, with the player already at max level 70.
			Run("levelUpChallenge", Now + 3600, 1, 1, 30);
			GlobalState.User.maxLevel = 70;
			GoToMap();
			Pause();

			Assert.Null(Tracker.CurrentLevelUpChallenge);
			// The challenge is not made current, and the pause shows no popup.
			Assert.Null(Shown);
		}
	}
}
