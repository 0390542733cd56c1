/*
 * Tests of the PVP service against the fake PVPServer. Events and rival scores are set up on the
 * server, the game starts and enrols, and the tests check the resulting group, positions, rewards,
 * popups and map widgets. The server is cleared in the constructor and in Dispose, so events and
 * rivals do not carry over between tests. Enrol registers a persistent handler that appends every
 * dispatched GameEvent to sent, which later assertions search. Settle runs twenty frames so
 * backend replies can arrive, and LevelUp calls it before tests read the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Analytics.Events;
using gs;
using PVP;
using UI.Popup;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class PVPTests : SavedStateTest
	{
		/// <summary>
		/// Milliseconds, matching Now.
		/// </summary>
		private const long HOUR = 3600000L;

		private readonly List<GameEvent> sent = new List<GameEvent>();

		public PVPTests()
		{
			PVPServer.Clear();
		}

		public override void Dispose()
		{
			PVPServer.Clear();
			base.Dispose();
		}

		private static long Now
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		}

		private static Service.PVPService Pvp
		{
			get { return GlobalState.PVPService; }
		}

		private static PVPServer.Reward Reward(string type, int amount)
		{
			return new PVPServer.Reward { type = type, amount = amount };
		}

		private static PVPServer.Bracket Bracket(long from, long to, params PVPServer.Reward[] rewards)
		{
			return new PVPServer.Bracket { from = from, to = to, rewards = rewards.ToList() };
		}

		/// <summary>
		/// Every event starts an hour ago with groups of five and the same rewards. Final brackets
		/// are half-open, zero-based rank ranges: [0,1) gives 3 hearts, [1,3) 2 bombs, [3,5) a
		/// heart and a bomb. Reaching score 2 gives one intermediate heart.
		/// </summary>
		private static PVPServer.Event AddEvent(string id, long minLevel, long endTime, long endAssignmentTime = 0L)
		{
			var pvpEvent = new PVPServer.Event
			{
				startTime = Now - HOUR, endTime = endTime, endAssignmentTime = endAssignmentTime, minLevel = minLevel, groupSize = 5,
				finalRewards = { Bracket(0, 1, Reward("hearts", 3)), Bracket(1, 3, Reward("bomb", 2)), Bracket(3, 5, Reward("hearts", 1), Reward("bomb", 1)) },
				intermediateRewards = { new PVPServer.Step { score = 2, rewards = { Reward("hearts", 1) } } }
			};
			PVPServer.AddEvent(id, pvpEvent);
			return pvpEvent;
		}

		/// <summary>
		/// Fills the server (events the player cannot join, then "spring" with four rivals), starts the
		/// game and lets it enrol: Ann 3, Cy 1, Dee 1, the player 0 (ahead of Bob's tied 0).
		/// </summary>
		private PVPServer.Event Enrol()
		{
			// "hard" needs level 1000 and "closed" stopped assigning a second ago, so enrolment
			// passes both and takes "spring". "summer" is the event a later test expects next.
			AddEvent("hard", 1000, Now + HOUR);
			AddEvent("closed", 1, Now + HOUR, Now - 1000);
			PVPServer.Event spring = AddEvent("spring", 1, Now + HOUR);
			AddEvent("summer", 1, Now + HOUR);
			PVPServer.AddRival("spring", "c-ann", "Ann", 3);
			PVPServer.AddRival("spring", "c-cy", "Cy", 1);
			PVPServer.AddRival("spring", "c-dee", "Dee", 1);
			PVPServer.AddRival("spring", "c-bob", "Bob", 0);
			Assert.True(Host.Player.Start());
			// Added after start, so sent holds the events of the enrolment Settle and later steps.
			GlobalState.EventService.Persistent.AddEventHandler<GameEvent>(sent.Add);
			Settle();
			return spring;
		}

		/// <summary>
		/// Long enough for a few backend replies to come back.
		/// </summary>
		private static void Settle()
		{
			PlayerLoop.Run(20);
		}

		private static void LevelUp(int levels)
		{
			// Progress counts the levels gained since enrolment, so LevelUp(1) gives progress 1.
			GlobalState.User.maxLevel += levels;
			GlobalState.EventService.Dispatch(new LevelUpEvent());
			Settle();
		}

		private static T Load<T>(string prefab, Transform parent = null) where T : Component
		{
			// Instantiated under parent with worldPositionStays false, and the first T in the new
			// hierarchy is returned.
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab), parent, false);
			return gameObject.GetComponentInChildren<T>();
		}

		private static PVPMapIcons MapNode(long level)
		{
			// The node's parent object is named with its level. The tests expect the icons to show
			// the rivals and rewards found at that level.
			PVPMapIcons icons = Load<PVPMapIcons>("PVP/PVPMapIcons", new GameObject(level.ToString()).transform);
			PlayerLoop.Run(1);
			return icons;
		}

		private static UnityEvent EventOf(Component component, string field)
		{
			// Reads a private instance UnityEvent field by name, so tests can add listeners to see
			// when it fires.
			return (UnityEvent)component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(component);
		}

		private static string TextOf(Transform row, string path)
		{
			return row.Find(path).GetComponent<Text>().text;
		}

		private static Transform Content
		{
			// The scrolling rows of the current popup.
			get { return GlobalState.PopupService.Current.transform.Find("Content"); }
		}

		[Fact]
		public void EnrolmentPicksTheFirstOpenEventRanksTheGroupAndPushesTheScore()
		{
			Enrol();

			Assert.Equal("spring", GlobalState.User.pvp.eventID);
			Assert.True(Pvp.Enabled && Pvp.NewlyEnrolled);
			// Ranked by progress, the player placed ahead of Bob's tied 0. The player's row uses
			// the client id as display name.
			Assert.Equal(new[] { "Ann", "Cy", "Dee", GS.Api.ClientId, "Bob" }, Pvp.Positions.Select(user => user.display.name));
			// Positions are one-based: fourth of five.
			Assert.Equal(4L, Pvp.User.Position);
			Assert.All(Pvp.Positions, user => Assert.NotNull(Pvp.GetPVPPortrait(user)));
			Assert.Contains(sent, e => e is GroupAssignedEvent);

			LevelUp(1);
			Assert.Equal(1L, Pvp.User.Progress);
			// Progress 1 ties Cy and Dee, and the player ranks ahead of both, at 2.
			Assert.Equal(2L, Pvp.User.Position);
			Assert.Contains(sent, e => e is TaskProgressEvent && ((TaskProgressEvent)e).taskType == TaskType.PVP);

			GlobalState.User.maxLevel += 2;
			// A transition to a level also pushes the score: 1 + 2 levels = 3, which ties Ann and
			// places the player first.
			GlobalState.EventService.Dispatch(new TransitionToLevelEvent());
			Settle();
			Assert.Equal(3L, Pvp.User.Progress);
			Assert.Equal(1L, Pvp.User.Position);
		}

		[Fact]
		public void EnrollmentTriggerShowsTheIntroAndMatchingPopupsOnce()
		{
			Enrol();
			new GameObject("Trigger").AddComponent<PVPEnrollmentTrigger>();
			PlayerLoop.Run(3);

			Assert.Equal(PopupType.PVPIntro, GlobalState.PopupService.Current.Config.Type);
			Assert.Equal(new[] { PopupType.PVPMatchingPlayers }, GlobalState.PopupService.Queue.Select(config => config.Type));
			Assert.Single(sent.OfType<TaskStartedEvent>(), e => e.taskType == TaskType.PVP);
			// The first trigger shows the intro, queues the matching popup, sends one PVP
			// task-start event and clears the newly-enrolled flag.
			Assert.False(Pvp.NewlyEnrolled);

			new GameObject("Trigger").AddComponent<PVPEnrollmentTrigger>();
			PlayerLoop.Run(3);
			Assert.Single(GlobalState.PopupService.Queue);
			// A second trigger adds no popup and no task-start event.
			Assert.Single(sent.OfType<TaskStartedEvent>());
		}

		[Fact]
		public void LeaderboardListsEveryRivalScrolledToThePlayer()
		{
			Enrol();
			new GameObject("Launcher").AddComponent<PVPPopupLauncher>().LaunchLeaderboard();
			PlayerLoop.Run(1);

			Assert.Equal(PopupType.PVPLeaderboard, GlobalState.PopupService.Current.Config.Type);
			Assert.Equal(5, Content.childCount);
			Transform ann = Content.GetChild(0);
			// Ann, 3 levels ahead of the player's 0, fills the bar and puts the indicator at x
			// 300.
			Assert.Equal(new[] { "Ann", "1st", "3 levels ahead" }, new[] { TextOf(ann, "Name"), TextOf(ann, "Rank"), TextOf(ann, "Progress") });
			Assert.Equal(1f, ann.Find("Bar").GetComponent<Image>().fillAmount);
			Assert.Equal(300f, ann.Find("Bar/Indicator").localPosition.x);
			Transform you = Content.GetChild(3);
			string level = "Level " + GlobalState.User.maxLevel;
			Assert.Equal(new[] { "You", "4th", level }, new[] { TextOf(you, "Name"), TextOf(you, "Rank"), TextOf(you, "Progress") });
			Assert.Same(Pvp.GetPVPPortrait(Pvp.User), you.Find("Portrait").GetComponent<Image>().sprite);
			Assert.True(you.GetComponent<Animator>().GetBool("IsYouPanel"));
			// Content is scrolled so the player's fourth row is in view.
			Assert.Equal(260f, Content.localPosition.y);
			Assert.True(GlobalState.PopupService.Current.transform.Find("RewardsButton").gameObject.activeSelf);
		}

		[Fact]
		public void NewLeaderboardShowsArrowsAndEachRanksFinalReward()
		{
			Enrol();
			LevelUp(1);
			GlobalState.Instance.Config.abtest.pvpBindRewards = true;
			new GameObject("Launcher").AddComponent<PVPPopupLauncher>().LaunchLeaderboard();
			PlayerLoop.Run(1);

			Assert.NotNull(Content.GetChild(0).GetComponent<PVPLeaderboardEntryNew>());
			// After one level the player is second. Row indices are zero-based ranks.
			Transform ann = Content.GetChild(0), you = Content.GetChild(1), bob = Content.GetChild(4);
			// Ann, at 3 against the player's 1, shows "2 levels" and bracket [0,1)'s 3 hearts.
			Assert.Equal(new[] { "Ann", "2 levels", "x3" }, new[] { TextOf(ann, "Name"), TextOf(ann, "Progress"), TextOf(ann, "Rewards/PVPRewardIcon(Clone)/Amount") });
			Assert.True(ann.Find("Arrow").gameObject.activeSelf);
			Assert.False(you.Find("Arrow").gameObject.activeSelf);
			Assert.Equal("x2", TextOf(you, "Rewards/PVPRewardIcon(Clone)/Amount"));
			// Bob's arrow is turned 180 degrees, and his rank 5 falls in [3,5), so he shows both a
			// heart and a bomb.
			Assert.Equal(180f, bob.Find("Arrow").eulerAngles.z, 1);
			Assert.Equal(2, bob.Find("Rewards").childCount);
			Assert.False(GlobalState.PopupService.Current.transform.Find("RewardsButton").gameObject.activeSelf);

			// Ranks past the last rewarded one get a row with no reward.
			Pvp.Event.finalRewards.RemoveAt(2);
			GlobalState.PopupService.Current.Close();
			new GameObject("Launcher").AddComponent<PVPPopupLauncher>().LaunchLeaderboard();
			PlayerLoop.Run(1);
			// Rank 3 (index 2) still falls in [1,3) and gets one reward. Rank 5 (index 4) falls in
			// no bracket and gets none.
			Assert.Equal(new[] { 1, 0 }, new[] { Content.GetChild(2), Content.GetChild(4) }.Select(row => row.Find("Rewards").childCount));
		}

		[Fact]
		public void RewardsTableListsTheFinalRewardBrackets()
		{
			Enrol();
			new GameObject("Launcher").AddComponent<PVPPopupLauncher>().LaunchRewardsTable();
			PlayerLoop.Run(1);

			// Brackets [0,1), [1,3) and [3,5) read as one-based rank labels.
			Assert.Equal(new[] { "1st", "2nd - 3rd", "4th - 5th" }, Enumerable.Range(0, Content.childCount).Select(i => TextOf(Content.GetChild(i), "Rank")));
			Transform last = Content.GetChild(2).Find("Rewards");
			Assert.Equal(new[] { "x1", "x1" }, Enumerable.Range(0, last.childCount).Select(i => TextOf(last.GetChild(i), "Amount")));
			Assert.Equal(new[] { "hearts", "bomb" }, Enumerable.Range(0, last.childCount).Select(i => last.GetChild(i).Find("Icon").GetComponent<Image>().sprite.name));
		}

		[Fact]
		public void IntermediateRewardIsGrantedWhenTheAvatarMoves()
		{
			Enrol();
			// Two levels reach the intermediate step's score of 2.
			LevelUp(2);
			Assert.True(Pvp.HasIntermediateRewards);
			PVPMapIcons node = MapNode(GlobalState.User.maxLevel);
			Transform marker = node.transform.Find("RewardAnchor");
			// The reward marker sits on the node for the player's current level.
			Assert.Equal(1, marker.childCount);
			long hearts = GlobalState.User.purchasables.hearts.quantity;

			GlobalState.EventService.Dispatch(new AvatarDoneMovingEvent());

			Assert.Equal(hearts + 1, GlobalState.User.purchasables.hearts.quantity);
			Assert.Equal(PopupType.Reward, GlobalState.PopupService.Current.Config.Type);
			Assert.Contains(sent, e => e is BonusReceivedEvent && ((BonusReceivedEvent)e).type == "event_hearts");
			Assert.False(marker.gameObject.activeSelf);
			// Once granted, the intermediate reward leaves the map and the service.
			Assert.False(Pvp.HasIntermediateRewards);
		}

		[Fact]
		public void ClaimButtonOfTheEndedEventsLeaderboardBringsTheFinalRewardAndTheNextEvent()
		{
			PVPServer.Event spring = Enrol();
			// Ann's node, three levels ahead.
			PVPMapIcons node = MapNode(GlobalState.User.maxLevel + 3);
			// The end is moved into the past both on the server and in the client's copy.
			spring.endTime = Pvp.Events["spring"].endTime = Now - 1;
			Load<PVPPopupLauncher>("PVP/PVPBadge");
			PlayerLoop.Run(4);
			Transform claim = GlobalState.PopupService.Current.transform.Find("ClaimButton");
			Assert.True(claim.gameObject.activeSelf);
			long hearts = GlobalState.User.purchasables.hearts.quantity;

			claim.GetComponent<Button>().onClick.Invoke();
			Settle();
			Assert.Equal(PopupType.Reward, GlobalState.PopupService.Current.Config.Type);
			// The player's fourth rank falls in [3,5), and that bracket's single heart is granted.
			Assert.Equal(hearts + 1, GlobalState.User.purchasables.hearts.quantity);
			Assert.Contains(sent, e => e is ClaimedFinalRewardEvent);
			Assert.False(node.transform.Find("Portraits").gameObject.activeSelf);

			// After the claim the player is enrolled in the next open event.
			Assert.Equal("summer", GlobalState.User.pvp.eventID);
			Assert.True(Pvp.Enabled && Pvp.NewlyEnrolled);
		}

		[Fact]
		public void FailedClaimGrantsTheBracketThatHoldsThePlayersRank()
		{
			Enrol();
			long hearts = GlobalState.User.purchasables.hearts.quantity;

			// The event still runs, so the server refuses the claim and the game grants it itself.
			Pvp.ClaimFinalReward(claimed => { });
			Settle();

			Assert.Equal(hearts + 1, GlobalState.User.purchasables.hearts.quantity);
			// The bracket for the fourth rank is granted in its listed order: the heart, then the
			// bomb.
			Assert.Equal(new[] { "event_hearts", "event_bomb" }, sent.OfType<BonusReceivedEvent>().Select(e => e.type));
			Assert.Contains(sent, e => e is ClaimedFinalRewardEvent);
		}

		[Fact]
		public void MapIconsPlaceRivalsAndRewardsAndTheBadgeCountsDown()
		{
			Enrol();
			long level = GlobalState.User.maxLevel;
			// Ann is three levels ahead, Cy and Dee one, and the score-2 reward two.
			Transform ann = MapNode(level + 3).transform, twins = MapNode(level + 1).transform, reward = MapNode(level + 2).transform;

			Assert.Equal("1st", TextOf(ann.Find("Portraits").GetChild(0), "Rank"));
			Assert.Same(Pvp.GetPVPPortrait(Pvp.Positions[0]), ann.Find("Portraits").GetChild(0).Find("Portrait").GetComponent<Image>().sprite);
			Assert.Equal(1, ann.Find("IconContainer").childCount);
			// Tied rivals on one node show their ranks in the order 3rd, 2nd.
			Assert.Equal(new[] { "3rd", "2nd" }, new[] { TextOf(twins.Find("Portraits").GetChild(0), "Rank"), TextOf(twins.Find("Portraits").GetChild(1), "Rank") });
			Assert.Equal(new[] { 0, 1 }, new[] { ann.Find("RewardAnchor").childCount, reward.Find("RewardAnchor").childCount });

			Transform badge = Load<PVPPopupLauncher>("PVP/PVPBadge").transform;
			PlayerLoop.Run(1);
			Assert.Equal("4th", TextOf(badge, "Position/Rank"));
			Assert.Same(Pvp.GetPVPPortrait(Pvp.User), badge.Find("Position/Portrait").GetComponent<Image>().sprite);
			// Allows for the seconds elapsed since enrolment.
			Assert.Matches("^(00:59:5.|01:00:00)$", TextOf(badge, "Timer"));

			PVPTimer timer = badge.GetComponentInChildren<PVPTimer>();
			int fired = 0;
			EventOf(timer, "finalEvents").AddListener(() => fired++);
			EventOf(timer, "finalEvents").AddListener(timer.LaunchPopup);
			Pvp.Events["spring"].endTime = Now - 1;
			PlayerLoop.Run(3);
			Assert.Equal("00:00:00", TextOf(badge, "Timer"));
			// When the end passes, the final listeners fire once, the timer removes itself and the
			// leaderboard opens with the reward marked claimed.
			Assert.Equal(1, fired);
			Assert.Null(badge.GetComponentInChildren<PVPTimer>());
			Assert.Equal(PopupType.PVPLeaderboard, GlobalState.PopupService.Current.Config.Type);
			Assert.True(Pvp.Claimed);
		}

		[Fact]
		public void BadgeCreatorShowsTheBadgeWhileEnrolledUntilTheFinalRewardIsClaimed()
		{
			Enrol();
			var container = new GameObject("Content").AddComponent<RectTransform>();
			var creator = new GameObject("BadgeCreator").AddComponent<PVPBadgeCreator>();
			// The badge prefab and container are private serialized fields, set here as they would
			// be in a scene.
			SerializedFields.Set(creator, "badgePrefab", Resources.Load<GameObject>("PVP/PVPBadge"));
			SerializedFields.Set(creator, "contentContainer", container);
			PlayerLoop.Run(1);
			Assert.Equal(1, container.childCount);

			GlobalState.EventService.Dispatch(new ClaimedFinalRewardEvent());
			PlayerLoop.Run(1);
			// Claiming the final reward removes the badge.
			Assert.Equal(0, container.childCount);
		}

		[Fact]
		public void HintsShowWhenRivalsOrRewardsLieInTheNextWorld()
		{
			Enrol();
			GlobalState.User.maxLevel = 19;
			GlobalState.SceneService.WorldID = 2;
			var catchup = Load<PVPCatchupActivator>("PVP/PVPCatchupHint");
			var presents = Load<PVPMorePresentsActivator>("PVP/PVPMorePresentsHint");
			int shown = 0;
			EventOf(catchup, "eventsOnTrigger").AddListener(() => shown++);
			EventOf(presents, "eventsOnTrigger").AddListener(() => shown++);
			PlayerLoop.Run(1);
			// At max level 19 in world 2, both hints fire.
			Assert.Equal(2, shown);

			GlobalState.User.maxLevel = 12;
			var none = Load<PVPCatchupActivator>("PVP/PVPCatchupHint");
			EventOf(none, "eventsOnTrigger").AddListener(() => shown++);
			PlayerLoop.Run(1);
			// At level 12 the new catch-up hint stays silent.
			Assert.Equal(2, shown);

			// With the reward's score reached, it lies on the player's level, not in the next world.
			LevelUp(2);
			GlobalState.User.maxLevel = 19;
			var passed = Load<PVPMorePresentsActivator>("PVP/PVPMorePresentsHint");
			EventOf(passed, "eventsOnTrigger").AddListener(() => shown++);
			PlayerLoop.Run(1);
			Assert.Equal(2, shown);

			GlobalState.EventService.Dispatch(new ClaimedFinalRewardEvent());
			// A claimed final reward hides both hints.
			Assert.False(catchup.gameObject.activeSelf || presents.gameObject.activeSelf);
		}

		[Fact]
		public void PopupLauncherOpensTheIntroAndTheMaxLevelPreLevelPopup()
		{
			Enrol();
			var launcher = new GameObject("Launcher").AddComponent<PVPPopupLauncher>();
			launcher.LaunchIntro();
			Assert.Equal(PopupType.PVPIntro, GlobalState.PopupService.Current.Config.Type);

			GlobalState.PopupService.Current.Close();
			// After the intro closes, the launcher opens the pre-level popup for the player's max
			// level.
			launcher.LaunchPreLevel();
			Assert.Equal(PopupType.PreLevel, GlobalState.PopupService.Current.Config.Type);
		}
	}
}
