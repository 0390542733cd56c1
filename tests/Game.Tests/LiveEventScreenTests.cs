/*
 * Tests the live event screens on the map: badges, progress bars and displays, event popups,
 * level-up challenge chests, the locked-rewards banner and timers. Schedule adds runs to a list
 * that GoToMap hands to the config just before loading the map, so every Schedule call must come
 * first. Prefabs are instantiated from Resources by Load. Rounds are simulated by dispatching the
 * pre-level, pop and round-end events the live events count.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Analytics.Events;
using Animation;
using LiveEvents;
using LiveEvents.Events;
using LiveEvents.LevelUpChallenge.UI.Rewards;
using LiveEvents.Model;
using LiveEvents.UI;
using SideContent;
using UI.Map;
using UI.Popup;
using UnityEngine;
using UnityEngine.UI;
using Util;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test schedules its own runs of the shipped events, loads the map and opens the screens as the game does.
	/// </summary>
	public class LiveEventScreenTests : SavedStateTest
	{
		/// <summary>
		/// Matches a timer within its first minute, from 01:00:00 down to 00:59:00 in hh:mm:ss, as
		/// a run ending one hour from now reads.
		/// </summary>
		private const string HOUR_LEFT = "^(00:59:[0-5][0-9]|01:00:00)$";

		/// <summary>
		/// The service sees these runs only when GoToMap assigns them to the config.
		/// </summary>
		private readonly List<ScheduleData> runs = new List<ScheduleData>();

		private static Popup Shown => GlobalState.PopupService.Current;

		/// <summary>
		/// Unix time in seconds; runs are scheduled and moved relative to it.
		/// </summary>
		private static long Now => DateTimeUtil.GetUnixTime();

		public override void Dispose()
		{
			// The side map flag is static: the next test starts in the main map.
			typeof(OpenSideContentMap).GetField("inMap", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			base.Dispose();
		}

		// A run for the next hour of a shipped event, a heart per threshold amount.
		private ScheduleData Schedule(string id, params int[] amounts)
		{
			// Every threshold shares the same rewards array. The run began 60 seconds ago, so it
			// is already live when the map loads, and levels 1 to 100 admit every user level used
			// here.
			var rewards = new[] { new ThresholdData.RewardInfo { reward = "hearts", amount = 1 } };
			var run = new ScheduleData { eventID = id, startDate = Now - 60, endDate = Now + 3600, minimumLevel = 1, maximumLevel = 100,
				thresholds = amounts.Select(amount => new ThresholdData { amount = amount, rewards = rewards }).ToList() };
			runs.Add(run);
			return run;
		}

		private void GoToMap()
		{
			// Assigns the runs before the transition, then runs two frames so the map and the live
			// event service have started.
			GlobalState.Instance.Config.liveEvent.scheduledEvents = runs;
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Run(2);
		}

		/// <summary>
		/// Finds the running event by the run's key in the service's events.
		/// </summary>
		private static LiveEvent Event(ScheduleData run) => GlobalState.LiveEventService.Events[run.EventKey];

		private static T Load<T>(string prefab) where T : Component
		{
			// Instantiate returns an Object, which is cast back to a GameObject to get the
			// component of type T from its root.
			return ((GameObject)Object.Instantiate(Resources.Load<GameObject>(prefab))).GetComponent<T>();
		}

		private static Transform BannerView() => Load<LockedRewardsBanner>("LiveEvents/Map/LockedRewardsBanner").transform.Find("View");

		private static string TextOf(Component root, string path) => root.transform.Find(path).GetComponent<Text>().text;

		/// <summary>
		/// Returns whatever is current after enqueueing. The tests call it with no popup showing,
		/// so that is the new popup.
		/// </summary>
		private static Popup Open(ScheduleData run, PopupType type)
		{
			GlobalState.PopupService.Enqueue(new LiveEventPopupConfig { Type = type, eventKey = run.EventKey });
			return Shown;
		}

		/// <summary>
		/// Writes the user's saved remaining seconds for the run; the popups then read 0 as an
		/// expired run.
		/// </summary>
		private static void SetTimeLeft(ScheduleData run, long seconds) => GlobalState.User.events.activeEvents[run.EventKey].remainingTime = seconds;

		/// <summary>
		/// Plays one won round with the given number of pops. Round(3) followed by Round(9) gives a
		/// popBubbles progress of 12.
		/// </summary>
		private static void Round(int pops)
		{
			GlobalState.EventService.Dispatch(new PreLevelLoadedEvent());
			for (int i = 0; i < pops; i++)
			{
				GlobalState.EventService.Dispatch(new BubbleClearedEvent(null, BubbleDeathType.Pop));
			}
			GlobalState.EventService.Dispatch(new RoundEndEvent(LevelResult.Win, 0));
		}

		// Enters the side map as the game does: the scheduled side_content run's driver loads, then takes the continue.
		private static void SideMap()
		{
			// Waits up to 30 frames for the side_content driver, lets it run one frame, and then
			// continues into the side map.
			Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<OpenSideContentMap>() != null, 30));
			PlayerLoop.Run(1);
			GlobalState.EventService.Dispatch(new LiveEventContinueEvent());
		}

		[Fact]
		public void BadgesCountDownPerRunningEventOpenItsPopupAndGoWhenItCompletes()
		{
			var pop = Schedule("popBubbles", 5);
			Schedule("winStreak", 3);
			GoToMap();
			var clicks = Record<AppItemClickedEvent>();
			Transform content = Load<LiveEventBadgePopulator>("LiveEvents/Map/LiveEventBadges").transform.Find("Content");
			// Only popBubbles gets a badge here; winStreak is scheduled but shows none.
			PlayerLoop.Run(3);

			Transform badge = content.Cast<Transform>().Single();
			var timer = badge.GetComponent<LiveEventUITimer>();
			Assert.Matches(HOUR_LEFT, TextOf(badge, "Timer"));
			// The badge's timer is registered for updates, and it leaves the update service when
			// the badge goes.
			Assert.Contains(timer, GlobalState.UpdateService.Updates);

			// Launching reports a click named event_badge- followed by the key, and opens that
			// event's popup.
			badge.GetComponent<LiveEventPopupLauncher>().LaunchPopup();
			Assert.Equal("event_badge-" + pop.EventKey, clicks.Single().item);
			Assert.Equal(pop.EventKey, ((LiveEventPopupConfig)Assert.IsType<LiveEventPopup>(Shown).Config).eventKey);

			// Completion removes the badge one frame later.
			GlobalState.EventService.Dispatch(new LiveEventCompleteEvent(pop.EventKey));
			PlayerLoop.Run(1);
			Assert.Equal(0, content.childCount);
			Assert.DoesNotContain(timer, GlobalState.UpdateService.Updates);
		}

		[Fact]
		public void TheBarFillsFromThePreviousProgressThenCollectsEachReachedThresholdWhileInputIsBlocked()
		{
			// With thresholds 5, 10 and 20 and a progress of 12, the bubble first reads 12/5,
			// against the first threshold not yet collected.
			var run = Schedule("popBubbles", 5, 10, 20);
			GoToMap();
			Round(3);
			Round(9);
			long hearts = GlobalState.User.purchasables.hearts.quantity;
			var bar = Load<LiveEventProgressBar>("LiveEvents/Progress/PopBubbles");
			bar.Setup(Event(run));
			Transform markers = bar.transform.Find("Thresholds");
			Assert.Equal(new[] { "x1", "x1", "x1" }, markers.Cast<Transform>().Select(marker => TextOf(marker, "Amount")));
			Assert.Equal("hearts_icon", markers.GetChild(0).Find("Icon").GetComponent<Image>().sprite.name);
			Assert.Equal("12/5", TextOf(bar, "Bubble/Offset/Text"));

			// The collect animation blocks both input and popup input while the particles play,
			// and unblocks within 120 frames.
			Assert.True(PlayerLoop.RunUntil(() => GlobalState.Blockade.InputBlocked, 30));
			Assert.True(GlobalState.Blockade.PopupInputBlocked);
			Assert.True(bar.transform.Find("Bar/Particles").GetComponent<ParticleSystem>().isPlaying);
			Assert.True(PlayerLoop.RunUntil(() => !GlobalState.Blockade.InputBlocked, 120));

			// A fill of 0.6 is 12 of the top threshold, 20. The first two thresholds are checked
			// and pay two hearts, with one reward popup shown and one queued.
			Assert.Equal(0.6f, bar.progressBar.fillAmount, 3);
			Assert.Equal(new[] { true, true, false }, markers.Cast<Transform>().Select(marker => marker.Find("Check").gameObject.activeSelf));
			Assert.Equal(hearts + 2, GlobalState.User.purchasables.hearts.quantity);
			Assert.IsType<RewardPopup>(Shown);
			Assert.Equal(PopupType.Reward, GlobalState.PopupService.Queue.Single().Type);
			// Closing both reward popups moves the text on to 12/20.
			Shown.Close();
			Shown.Close();
			Assert.Equal("12/20", TextOf(bar, "Bubble/Offset/Text"));

			// Moved on, the bubble keeps the same shift from its spot (half its width less the tail).
			bar.transform.Find("Bubble").GetComponent<LiveEventProgressBubble>().Setup(16, 20, 0.8f);
			Assert.Equal(-30f, bar.transform.Find("Bubble/Offset").localPosition.x);

			// A threshold with no reward list is reported and still gets an icon.
			var missing = Load<LiveEventReward>("LiveEvents/Thresholds/Reward");
			missing.Setup(new ThresholdData { amount = 30 }, false);
			Assert.Equal("trophy", missing.transform.Find("Icon").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void ABarOpenedOnProgressNotYetShownKeepsInputBlockedUntilItsRewardIsQueued()
		{
			var run = Schedule("popBubbles", 5);
			GoToMap();
			// Progress is set straight to 6, past threshold 5, with nothing shown yet.
			// InputUnblocked arrives only once the reward popup is up.
			Event(run).Progress = 6;
			var unblocked = Record<Registry.BlockadeEvent.InputUnblocked>();
			Load<LiveEventProgressBar>("LiveEvents/Progress/PopBubbles").Setup(Event(run));
			Assert.True(PlayerLoop.RunUntil(() => unblocked.Count > 0, 60));
			Assert.IsType<RewardPopup>(Shown);
		}

		[Fact]
		public void LeftToItselfTheDisplayTakesTheEndOfLevelEventAndClaimsThroughTheService()
		{
			var run = Schedule("popBubbles", 2, 4, 8);
			GoToMap();
			// A progress of 5 passes 2 and 4 but not 8. Without a Setup call, the display still
			// marks the first two boxes Collected, moves ThresholdIndex to 2 and claims them.
			Event(run).Progress = 5;
			var display = Load<LiveEventProgressDisplay>("LiveEvents/Progress/SideContent");
			Assert.True(PlayerLoop.RunUntil(() => Shown != null, 60));

			Transform boxes = display.transform.Find("Thresholds");
			Assert.Equal("4", TextOf(boxes.GetChild(1), "Amount"));
			Assert.True(boxes.GetChild(1).GetComponent<Animator>().IsTriggerSet("Initialized"));
			Assert.Equal(new[] { true, true, false }, boxes.Cast<Transform>().Select(box => box.GetComponent<Animator>().GetBool("Collected")));
			Assert.Equal(2, Event(run).ThresholdIndex);
			Assert.IsType<RewardPopup>(Shown);
			// Two rewards were earned, so one popup is shown and one is waiting.
			Assert.Single(GlobalState.PopupService.Queue);
		}

		[Fact]
		public void PopBubblePopupsFillTheRestrictionsNamesForTheEventsStateAndTakeTheStyle()
		{
			var run = Schedule("popBubbles", 20);
			Schedule("side_content", 5);
			GoToMap();
			LiveEventDefinition definition = Event(run).Definition;
			// Edits the loaded definition so that the popup text follows from the test. In the
			// progress text, {1} becomes the threshold 20 and {2} the restriction list, "red".
			definition.restrictions = new List<string> { "red" };
			definition.popupModifier = "PopBubbles";
			definition.translations.progress = "{0}|{1}|{2}";
			definition.translations.fail = "{0}!";
			definition.translations.complete = "{0}";

			Popup popup = Open(run, PopupType.PopBubbleEvent);
			Assert.Equal("Charlie|20|red", TextOf(popup, "Body"));
			Assert.Equal("event_popbubbles_header", TextOf(popup, "Header/Title"));
			// The header, title outline and bar colours come from the PopBubbles style the popup
			// modifier names.
			Assert.Equal(new Color(0.2f, 0.5f, 1f, 1f), popup.transform.Find("Header").GetComponent<Image>().color);
			Assert.Equal(new Color(0f, 0.2f, 0.6f, 1f), popup.transform.Find("Header/Title").GetComponent<Outline>().effectColor);
			Assert.Equal(new Color(1f, 0.3f, 0.3f, 1f), popup.GetComponentInChildren<LiveEventProgressBar>().progressBar.color);
			PlayerLoop.Run(3);
			Assert.Matches(HOUR_LEFT, popup.transform.Find("TimerContainer").GetComponentInChildren<Text>().text);
			((PopBubbleEventPopup)popup).Continue();
			Assert.IsType<PreLevelPopup>(Shown);
			Shown.Close();

			// With no time left, the one-placeholder fail text is used.
			SetTimeLeft(run, 0);
			popup = Open(run, PopupType.PopBubbleEvent);
			Assert.Equal("Charlie!", TextOf(popup, "Body"));
			popup.Close();
			SetTimeLeft(run, 3000);

			// At a progress of 20, the completed run's FourthOfJuly popup body reads just "red".
			Event(run).Progress = 20;
			popup = Open(run, PopupType.FourthOfJulyEvent);
			Assert.Equal("red", TextOf(popup, "Body"));
			popup.Close();

			// In the side map, Continue on that popup opens and queues nothing.
			SideMap();
			((FourthOfJulyEventPopup)Open(run, PopupType.FourthOfJulyEvent)).Continue();
			Assert.Null(Shown);
			Assert.Empty(GlobalState.PopupService.Queue);
		}

		[Fact]
		public void TheSideContentPopupsContinueEntersTheSideMapWhileTimeRemainsAndReturnsAfter()
		{
			var run = Schedule("side_content", 5);
			GoToMap();
			Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<OpenSideContentMap>() != null, 30));
			PlayerLoop.Run(1);
			var worlds = Record<GoToWorldEvent>();

			// Continue still enters the side map after an application pause is sent, and entering
			// dispatches world 10000.
			PlayerLoop.SendMessage(GlobalState.Instance.gameObject, "OnApplicationPause", true);
			Assert.IsType<SideContentEventPopup>(Shown).Continue();
			Assert.True(OpenSideContentMap.InMap());
			Assert.Equal(10000, worlds.Single().worldID);
			Assert.Null(Shown);

			// Once time runs out a popup appears by itself. Its Continue goes back to world 1, and
			// the run leaves the service.
			SetTimeLeft(run, 0);
			Assert.True(PlayerLoop.RunUntil(() => Shown != null, 30));
			Assert.IsType<SideContentEventPopup>(Shown).Continue();
			Assert.False(OpenSideContentMap.InMap());
			Assert.Equal(1, worlds.Last().worldID);
			Assert.False(GlobalState.LiveEventService.Events.ContainsKey(run.EventKey));
		}

		[Fact]
		public void ClaimingATierOpensItsChestThenListsTheRewardsAndOkDropsThePendingPreLevel()
		{
			Schedule("levelUpChallenge", 1, 2, 3);
			GoToMap();
			// A round with no pops, followed by the avatar finishing its move, opens the claim
			// popup for the first tier.
			Round(0);
			GlobalState.EventService.Dispatch(new AvatarDoneMovingEvent());
			var claim = Assert.IsType<LevelUpChallengeRewardClaimPopup>(Shown);
			var container = claim.GetComponentInChildren<LevelUpChallengeRewardChestContainer>();
			GameObject chest = container.GetComponentInChildren<Animator>().gameObject;
			GameObject open = container.transform.Find("Open").gameObject;
			Assert.StartsWith("Chest_1", chest.name);
			Assert.True(open.activeSelf);

			// Open hides the button, triggers the chest's Open and plays ChestOpen. The button's
			// animation finishing does not advance the popup; only the chest's does.
			container.Open();
			Assert.False(open.activeSelf);
			Assert.True(chest.GetComponent<Animator>().IsTriggerSet("Open"));
			Assert.Equal("ChestOpen", GlobalState.SoundService.SoundSource.Played.Last().name);
			GlobalState.EventService.Dispatch(new AnimationCompleteEvent { gameObject = open });
			Assert.Same(claim, Shown);

			GlobalState.EventService.Dispatch(new AnimationCompleteEvent { gameObject = chest });
			// The claimed popup lists one reward and queues a PreLevel for the max level, and
			// Affirmative drops that queued PreLevel along with closing.
			var claimed = Assert.IsType<LevelUpChallengeRewardClaimedPopup>(Shown);
			Assert.Equal(1, claimed.transform.Find("Rewards").childCount);
			Assert.True(claimed.transform.Find("Chests/Chest_1").gameObject.activeSelf);
			Assert.Equal(PopupType.PreLevel, GlobalState.PopupService.Queue.Single().Type);
			Assert.Equal((int)GlobalState.User.maxLevel, GlobalState.SceneService.LevelNumber);

			claimed.Affirmative();
			Assert.Null(Shown);
			Assert.Empty(GlobalState.PopupService.Queue);
		}

		[Fact]
		public void AMapRewardShowsItsTierWithATimerAndOpensTheTiersDetailOnce()
		{
			Schedule("levelUpChallenge", 1, 2, 3);
			GoToMap();
			var reward = Load<MapReward>("LiveEvents/Map/MapReward");
			// Index 1 is the second tier, hence Chest_2 and header_2.
			reward.Setup(1);
			PlayerLoop.Run(3);
			Assert.StartsWith("Chest_2", reward.transform.Find("Reward").GetChild(0).name);
			Assert.Matches(HOUR_LEFT, TextOf(reward, "Timer"));

			// A second launch while the detail popup is open adds nothing to the queue.
			reward.LaunchDetailPopup();
			reward.LaunchDetailPopup();
			var detail = Assert.IsType<LevelUpChallengeRewardDetailPopup>(Shown);
			Assert.Empty(GlobalState.PopupService.Queue);
			Assert.Equal("header_2", detail.transform.Find("Header").GetComponent<Image>().sprite.name);
			Assert.Equal(1, detail.transform.Find("Rewards").childCount);
			PlayerLoop.Run(3);
			Assert.Matches(HOUR_LEFT, TextOf(detail, "Timer"));
		}

		[Fact]
		public void TheLockedBannerPreviewsTheFirstRewardInALaterWorldAndHidesOnCompletion()
		{
			// From level 5 the tiers reach levels 7 (world 1), 13 and 20 (world 2).
			GlobalState.User.maxLevel = 5;
			var run = Schedule("levelUpChallenge", 2, 8, 15);
			GoToMap();
			Transform view = BannerView();
			PlayerLoop.Run(5);
			Assert.True(view.gameObject.activeSelf);
			// The first tier in a later world is the second one, at level 13, hence Chest_2.
			Assert.StartsWith("Chest_2", view.Find("Reward").Cast<Transform>().Single().name);

			// Completion hides the view in the same frame.
			GlobalState.EventService.Dispatch(new LiveEventCompleteEvent(run.EventKey));
			Assert.False(view.gameObject.activeSelf);
		}

		[Fact]
		public void TheLockedBannerStaysHiddenOutsideTheScheduleNearTheLevelCapAndInTheSideMap()
		{
			// From level 1 the tiers reach levels 3, 9 (world 1) and 16 (world 2).
			var run = Schedule("levelUpChallenge", 2, 8, 15);
			Schedule("side_content", 5);
			GoToMap();
			// A start a minute ahead puts the run outside its schedule while this first banner
			// starts.
			run.startDate = Now + 60;
			Transform outside = BannerView();
			PlayerLoop.Run(1);
			run.startDate = Now - 60;
			// A cap of 16 equals the last tier's level. This banner is shown at first and hidden
			// within three more frames, and both banners keep one reward child.
			GlobalState.Instance.Config.level.maxLevel = 16;
			Transform nearCap = BannerView();
			PlayerLoop.Run(1);
			Assert.True(nearCap.gameObject.activeSelf);
			PlayerLoop.Run(3);
			Assert.Equal(new[] { false, false }, new[] { outside, nearCap }.Select(view => view.gameObject.activeSelf));
			Assert.Equal(new[] { 1, 1 }, new[] { outside, nearCap }.Select(view => view.Find("Reward").childCount));

			// In the side map the banner hides and loads no reward.
			SideMap();
			PlayerLoop.Run(2);
			Transform inSide = BannerView();
			PlayerLoop.Run(5);
			Assert.False(inSide.gameObject.activeSelf);
			Assert.Equal(0, inSide.Find("Reward").childCount);
		}

		[Fact]
		public void ATimerStopsAtZeroOnceItsEventLeavesAndTheDisplayGoesWhenEventsCannotShow()
		{
			var run = Schedule("popBubbles", 5);
			GoToMap();
			var timer = Load<LiveEventUITimer>("LiveEvents/Timers/PopBubbles");
			// With the event removed from the service, the timer shows zero and leaves the update
			// service on the next frame.
			timer.Setup(Event(run));
			GlobalState.LiveEventService.Events.Remove(run.EventKey);
			PlayerLoop.Run(1);
			Assert.Equal("00:00:00", timer.GetComponent<Text>().text);
			Assert.DoesNotContain(timer, GlobalState.UpdateService.Updates);

			// With live events disabled the display destroys itself, which the Unity null
			// comparison detects.
			GlobalState.Instance.Config.liveEvent.enabled = false;
			var display = Load<LiveEventProgressDisplay>("LiveEvents/Progress/PopBubbles");
			PlayerLoop.Run(2);
			Assert.True(display == null);
		}
	}
}
