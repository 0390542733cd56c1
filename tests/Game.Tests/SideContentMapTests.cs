/*
 * Drives the side-content live event end to end: a scheduled run is injected into the config, the
 * Map scene is loaded, and level outcomes are simulated by dispatching the same event sequence a
 * level scene sends. Assertions read the event's progress, events captured with Record, the
 * current popup and the buttons of the spawned map. Side levels use negative numbers: -9 is map
 * button 1 and -8 is button 2, as the click test shows. Dispose clears the map's static open flag
 * so one test's state does not leak into the next.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LiveEvents;
using LiveEvents.Events;
using LiveEvents.Model;
using SideContent;
using SideContent.UI;
using SideContent.UI.Map;
using UI.Map;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Util;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Schedules a run of the shipped side-content event (five levels), loads the map and plays side
	/// levels as the level scene would.
	/// </summary>
	public abstract class SideContentTest : SavedStateTest
	{
		/// <summary>
		/// The window runs from 60 before now to 3600 after, so it brackets the current time and
		/// the event is live; the single threshold of 5 with no rewards matches the five map
		/// levels.
		/// </summary>
		protected readonly ScheduleData run = new ScheduleData { eventID = "side_content", startDate = DateTimeUtil.GetUnixTime() - 60,
			endDate = DateTimeUtil.GetUnixTime() + 3600, minimumLevel = 1, maximumLevel = 100,
			thresholds = new List<ThresholdData> { new ThresholdData { amount = 5, rewards = new ThresholdData.RewardInfo[0] } } };

		/// <summary>
		/// Looked up by the run's EventKey on each access, so it is only meaningful after GoToMap
		/// has installed this schedule.
		/// </summary>
		protected LiveEvent SideEvent
		{
			get { return GlobalState.LiveEventService.Events[run.EventKey]; }
		}

		protected void GoToMap()
		{
			// The schedule has to be in the config before the scene transition, so the map's event
			// setup sees this run.
			GlobalState.Instance.Config.liveEvent.scheduledEvents = new List<ScheduleData> { run };
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			// The event's driver (OpenSideContentMap) loads asynchronously.
			Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<OpenSideContentMap>() != null, 30));
			// One more frame after the driver appears before the test acts on the map.
			PlayerLoop.Run(1);
		}

		/// <summary>
		/// Follows a level scene's dispatch order: pre-load, an optional shot, completion, then
		/// round end. Passing shot=false models quitting before any bubble was fired, which the
		/// quest test shows costs no progress.
		/// </summary>
		protected static void PlaySideLevel(int number, LevelResult result, bool shot = true)
		{
			var events = GlobalState.EventService;
			events.Dispatch(new PreLevelLoadedEvent());
			if (shot)
			{
				events.Dispatch(new BubbleFiredEvent());
			}
			events.Dispatch(new LevelCompleteEvent(number, result));
			events.Dispatch(new Analytics.Events.RoundEndEvent(result, 0));
		}

		protected static SideContentMapButton[] Buttons()
		{
			// Each button sits under a child anchor named 1 to 5 of the instantiated map, so index
			// 0 is side level 1 and index 4 is the last.
			var map = GameObject.Find("SideContentMap(Clone)").transform;
			return new[] { "1", "2", "3", "4", "5" }.Select(anchor => map.Find(anchor).GetComponentInChildren<SideContentMapButton>()).ToArray();
		}

		public override void Dispose()
		{
			// The side map's open flag is static: leave it closed for the next test.
			typeof(OpenSideContentMap).GetField("inMap", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			base.Dispose();
		}
	}

	public class SideContentMapTests : SideContentTest
	{
		/// <summary>
		/// Each call instantiates a fresh badge from Resources and gives it one frame, so it
		/// reflects whatever state exists at that moment.
		/// </summary>
		private SideContentBadgeController Badge()
		{
			var badge = Object.Instantiate(Resources.Load<GameObject>("LiveEvents/Badges/SideContent")).GetComponent<SideContentBadgeController>();
			badge.Setup(run.EventKey);
			PlayerLoop.Run(1);
			return badge;
		}

		private static bool Shown(string name)
		{
			return GameObject.Find(name) != null;
		}

		/// <summary>
		/// Enqueues a pre-level popup for side level -9 only to see which popup class is chosen,
		/// then closes it without callbacks so closing triggers nothing further.
		/// </summary>
		private static System.Type PreLevelShown()
		{
			GlobalState.PopupService.Enqueue(new PreLevelPopupConfig { Type = PopupType.PreLevel, level = -9 });
			var type = GlobalState.PopupService.Current.GetType();
			GlobalState.PopupService.Current.CloseWithNoCallbacks();
			return type;
		}

		[Fact]
		public void TheBadgeEntersTheSideMapAndLeavesItByButtonOrBackKey()
		{
			// Entering switches the world ID to 10000 and the pre-level popup to the side variant;
			// a HUD object created inside the map is hidden, and a new badge gets its exit-button
			// trigger.
			GlobalState.User.currentLevel = 15;
			GoToMap();
			SideEvent.Progress = 5;
			Badge().ButtonAction();
			PlayerLoop.Run(2);
			Assert.True(OpenSideContentMap.InMap());
			Assert.Equal(10000, GlobalState.SceneService.WorldID);
			Assert.True(Shown("SideContentMap(Clone)"));
			Assert.Equal(typeof(SideContentPreLevelPopup), PreLevelShown());
			var hud = new GameObject("Hud").AddComponent<HideInSideContent>().gameObject;
			var badge = Badge();
			PlayerLoop.Run(1);
			Assert.False(hud.activeSelf);
			Assert.True(badge.GetComponent<Animator>().IsTriggerSet("EnableExitButton"));

			// The first back press only closes the open debug popup; the map stays open until a
			// second press.
			GlobalState.PopupService.Enqueue(new PopupConfig { Type = PopupType.Debug });
			PressBack();
			Assert.Null(GlobalState.PopupService.Current);
			Assert.True(OpenSideContentMap.InMap());
			PressBack();
			PlayerLoop.Run(2);
			Assert.False(OpenSideContentMap.InMap());
			Assert.Equal(2, GlobalState.SceneService.WorldID);
			Assert.False(Shown("SideContentMap(Clone)"));
			Assert.Equal(typeof(PreLevelPopup), PreLevelShown());
			hud = new GameObject("Hud").AddComponent<HideInSideContent>().gameObject;
			PlayerLoop.Run(2);
			Assert.True(hud.activeSelf);

			// Two presses in a row end outside the map, so the badge toggles between entering and
			// leaving rather than only entering.
			Badge().ButtonAction();
			PlayerLoop.Run(2);
			Badge().ButtonAction();
			PlayerLoop.Run(2);
			Assert.False(OpenSideContentMap.InMap());
			Assert.False(Shown("SideContentMap(Clone)"));
		}

		[Fact]
		public void TheSideMapShowsTheSavedProgressThenMovesTheAvatarOnAfterAWin()
		{
			// Two stars are saved on level -9 before the win, so button 1 shows Star2 but not
			// Star3.
			GoToMap();
			GlobalState.User.levels[-9].stars = 2;
			PlaySideLevel(-9, LevelResult.Win);
			// The recorders start after the win but before the continue event, so they capture
			// only the map's response to it.
			var progress = Record<SetMapProgressEvent>();
			var avatar = Record<SetPlayerAvatarPositionEvent>();
			var moved = Record<MovePlayerAvatarEvent>();
			GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
			PlayerLoop.Run(3);

			// Progress is first set as an initializer at 0, the saved value before the win, then
			// advanced to 1; the avatar is placed on button 1, then moved from button 1 to button
			// 2 with a single animated move.
			Assert.Equal(new[] { 0, 1 }, progress.Select(e => e.progress));
			Assert.Equal(new[] { true, false }, progress.Select(e => e.initializer));
			var buttons = Buttons();
			Assert.Equal(new[] { "1", "2", "3", "4", "5" }, buttons.Select(b => b.transform.Find("Label").GetComponent<Text>().text));
			Assert.Equal(2, avatar.Count);
			Assert.Null(avatar[0].previousButton);
			Assert.Same(buttons[0].transform, avatar[0].target);
			Assert.Same(buttons[0].transform, avatar[1].previousButton);
			Assert.Same(buttons[1].transform, avatar[1].target);
			Assert.Single(moved);
			// Once the move has been shown, PreviousProgress reads -1.
			Assert.Equal(-1, SideEvent.PreviousProgress);

			// Completed button 1 shows its check and stars and is no longer clickable; button 2 is
			// the only open level, and button 3 is locked with its icon hidden.
			Assert.True(buttons[0].transform.Find("Check").gameObject.activeSelf);
			Assert.True(buttons[0].transform.Find("Stars/Star2").gameObject.activeSelf);
			Assert.False(buttons[0].transform.Find("Stars/Star3").gameObject.activeSelf);
			Assert.False(buttons[0].GetComponent<Button>().interactable);
			Assert.True(buttons[1].GetComponent<Button>().interactable);
			Assert.False(buttons[1].transform.Find("Check").gameObject.activeSelf);
			Assert.False(buttons[2].GetComponent<Button>().interactable);
			Assert.False(buttons[2].transform.Find("Icon").GetComponent<Image>().enabled);

			// Clicking button 2 opens the side pre-level popup bannered 2, selects level -8 and
			// sets next-level data containing side-level-2.
			buttons[1].Click("");
			var popup = Assert.IsType<SideContentPreLevelPopup>(GlobalState.PopupService.Current);
			Assert.Equal("2", popup.transform.Find("Banner").GetComponent<Text>().text);
			Assert.Equal(-8, GlobalState.SceneService.LevelNumber);
			Assert.Contains("side-level-2", GlobalState.SceneService.NextLevelData);
		}

		[Fact]
		public void ALossPoofsTheAvatarWithInputBlockedThenTakesTheMapBackToTheStart()
		{
			// Two wins and then a loss on -7 drop progress straight from 2 to 0.
			GoToMap();
			PlaySideLevel(-9, LevelResult.Win);
			PlaySideLevel(-8, LevelResult.Win);
			PlaySideLevel(-7, LevelResult.Lose);
			Assert.Equal(0, SideEvent.Progress);
			var avatar = Record<SetPlayerAvatarPositionEvent>();
			GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
			PlayerLoop.Run(3);

			var buttons = Buttons();
			// While the Effect object plays, input is blocked, so clicking button 3 opens no popup
			// even though the button is still interactable.
			var poof = GameObject.Find("Effect");
			Assert.True(poof.activeSelf);
			Assert.True(GlobalState.Blockade.InputBlocked);
			Assert.True(buttons[2].GetComponent<Button>().interactable);
			buttons[2].Click("");
			Assert.Null(GlobalState.PopupService.Current);

			// After 31 frames the effect has ended and input is unblocked; the avatar's last
			// placement moves it from button 3 back to button 1, and the map shows the reset
			// state.
			PlayerLoop.Run(31);
			Assert.False(GlobalState.Blockade.InputBlocked);
			Assert.False(poof.activeSelf);
			Assert.Same(buttons[2].transform, avatar.Last().previousButton);
			Assert.Same(buttons[0].transform, avatar.Last().target);
			Assert.True(buttons[0].GetComponent<Button>().interactable);
			Assert.False(buttons[0].transform.Find("Check").gameObject.activeSelf);
			Assert.False(buttons[2].GetComponent<Button>().interactable);

			// Once the poof is gone, a later loss blocks nothing.
			Object.Destroy(Object.FindObjectOfType<SnoopyPoofController>().gameObject);
			PlayerLoop.Run(1);
			GlobalState.EventService.Dispatch(new MapProgressLostEvent());
			Assert.False(GlobalState.Blockade.InputBlocked);
		}

		[Fact]
		public void TheQuestGoalCountsSideLevelsOnlyAndAQuitBeforeAnyShotCostsNothing()
		{
			// A main-map loss (level 4) leaves side progress at 3, a quit with no shot keeps it,
			// and a quit after a shot resets it to 0.
			GoToMap();
			PlaySideLevel(-9, LevelResult.Win);
			PlaySideLevel(-8, LevelResult.Win);
			PlaySideLevel(-7, LevelResult.Win);
			PlaySideLevel(4, LevelResult.Lose);
			Assert.Equal(3, SideEvent.Progress);
			PlaySideLevel(-6, LevelResult.Quit, false);
			Assert.Equal(3, SideEvent.Progress);
			PlaySideLevel(-6, LevelResult.Quit);
			Assert.Equal(0, SideEvent.Progress);
		}

		[Fact]
		public void ASavedSideLossResetsTheMapOnceAndACompleteMapOpensEveryLevel()
		{
			GoToMap();
			PlaySideLevel(-9, LevelResult.Win);
			PlaySideLevel(-8, LevelResult.Win);
			GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
			PlayerLoop.Run(3);
			// The saved loss flag is consumed on entering world 10000: progress resets to 0
			// through one plain progress event, no MapProgressLostEvent is sent, and the flag is
			// cleared.
			GlobalState.User.sideContentLoseLevel = true;
			var progress = Record<SetMapProgressEvent>();
			var lost = Record<MapProgressLostEvent>();
			GlobalState.EventService.Dispatch(new GoToWorldEvent(10000));
			PlayerLoop.Run(3);
			Assert.Equal(0, SideEvent.Progress);
			Assert.False(GlobalState.User.sideContentLoseLevel);
			Assert.Equal(0, Assert.Single(progress).progress);
			Assert.Empty(lost);

			// At full progress 5 the map is marked complete, every button is open and checked, and
			// the avatar is placed once, on the last button.
			SideEvent.Progress = 5;
			var avatar = Record<SetPlayerAvatarPositionEvent>();
			GlobalState.EventService.Dispatch(new GoToWorldEvent(10000));
			PlayerLoop.Run(3);
			Assert.True(progress.Last().complete);
			Assert.All(Buttons(), button => Assert.True(button.GetComponent<Button>().interactable));
			Assert.All(Buttons(), button => Assert.True(button.transform.Find("Check").gameObject.activeSelf));
			Assert.Same(Buttons()[4].transform, Assert.Single(avatar).target);
		}

		[Fact]
		public void OnceItsDriverIsGoneTheContinueEventNoLongerOpensTheSideMap()
		{
			// The map opens only through this driver: once it is destroyed, the continue event
			// leaves InMap false.
			GoToMap();
			Object.Destroy(Object.FindObjectOfType<OpenSideContentMap>().gameObject);
			PlayerLoop.Run(1);
			GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
			Assert.False(OpenSideContentMap.InMap());
		}

		[Fact]
		public void EnteringTheAnimatorStateDispatchesItsProgress()
		{
			// The DispatchProgressEvent behaviour sits on the Progress state with its private
			// progress set to 2; idle frames send nothing, and the trigger's transition sends
			// exactly one non-initializer event carrying 2.
			var sent = new List<SetMapProgressEvent>();
			GlobalState.EventService.AddEventHandler((SetMapProgressEvent e) => sent.Add(e));
			var dispatch = ScriptableObject.CreateInstance<DispatchProgressEvent>();
			typeof(DispatchProgressEvent).GetField("progress", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dispatch, 2);
			var animator = new GameObject("Map").AddComponent<Animator>();
			animator.AddState("Idle");
			animator.AddTransition("Idle", "Progress", "Advance");
			animator.AddState("Progress", dispatch);
			PlayerLoop.Run(2);
			Assert.Empty(sent);

			animator.SetTrigger("Advance");
			PlayerLoop.Run(1);
			Assert.Equal(2, Assert.Single(sent).progress);
			Assert.False(sent[0].initializer);
		}
	}
}
