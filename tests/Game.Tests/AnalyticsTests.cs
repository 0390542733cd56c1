/*
 * Checks what the game sends as analytics. Each test dispatches game events on
 * GlobalState.EventService and reads them back from the backend's TrackedEvents list: each tracked
 * event carries the event class's name and a dictionary of fields. The count taken before the game
 * starts lets Tracked ignore events from earlier tests, since that list lives for the whole
 * process. Some tests first set up a live event or a PVP event, then run frames so delayed replies
 * arrive.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.Events;
using gs;
using gs.analytics;
using LiveEvents.Model;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AnalyticsTests : SavedStateTest
	{
		// Field initializers run before the base constructor starts the game.
		private readonly int firstTracked = gs.GS.Api.Analytics.TrackedEvents.Count;

		/// <summary>
		/// Skip is lazy, so each read also sees events tracked after this property was first used.
		/// </summary>
		private IEnumerable<TrackedEvent> Tracked
		{
			get { return gs.GS.Api.Analytics.TrackedEvents.Skip(firstTracked); }
		}

		/// <summary>
		/// Expects the dispatch to track the event in the same call and under its class name;
		/// otherwise Last picks up an older event and the name check fails.
		/// </summary>
		private Dictionary<string, object> Send(GameEvent gameEvent)
		{
			GlobalState.EventService.Dispatch(gameEvent);
			TrackedEvent tracked = gs.GS.Api.Analytics.TrackedEvents.Last();
			Assert.Equal(gameEvent.GetType().Name, tracked.Name);
			return tracked.Data;
		}

		[Fact]
		public void AnalyticsEventsGoOutWithTheirDataSourcesFields()
		{
			var volume = Send(new VolumeChangedEvent(VolumeChangedEvent.MUSIC_ID, "0.5"));
			Assert.Equal("game_music", volume["config_id"]);
			Assert.Equal("0.5", volume["config_val"]);
			Assert.Equal(Application.identifier, volume["bundle_id"]);
			// level_cd is the player's max level here; item load events put their load time there
			// instead.
			Assert.Equal(GlobalState.User.maxLevel, volume["level_cd"]);
			// The social sources cast the event and fail on any other: they add nothing.
			Assert.False(volume.ContainsKey("social_ref"));
			Assert.False(volume.ContainsKey("popup_cd"));

			Assert.Equal("store", Send(new AppPopupShowedEvent("store"))["popup_cd"]);
			var clicked = Send(new AppPopupClickedEvent("store", "buy", "task1", "sku1"));
			Assert.Equal(new object[] { "store", "sku1", "task1" }, new[] { clicked["popup_cd"], clicked["product_sku"], clicked["task_id"] });

			var gift = Send(new SocialSendGiftEvent("heart", "friend1", "request1"));
			Assert.Equal("heart", gift["gift_id"]);
			Assert.Equal("friend1", gift["recipient_id"]);
			Assert.Equal("request1", gift["request_id"]);
			// A sent gift has no sender_id key at all, while a received gift keeps recipient_id
			// with a null value.
			Assert.False(gift.ContainsKey("sender_id"));

			var received = Send(new GiftReceivedEvent("heart", "friend2", 1, "request2"));
			Assert.Equal("friend2", received["sender_id"]);
			Assert.Null(received["recipient_id"]);

			Assert.Equal("map_button", Send(new SocialClickEvent("map_button"))["social_ref"]);
			// The int 12 is tracked as a long.
			Assert.Equal(12L, Send(new LoadingTimesTrackingEvent("HitPlay_FirstScene", 12))["timespan"]);
		}

		[Fact]
		public void TaskProgressForALiveEventCarriesItsGoalScoreAndTime()
		{
			long now = Util.DateTimeUtil.GetUnixTime();
			// The live event started a minute ago and ends in an hour, with two goals, 2 and 5,
			// that carry no rewards.
			var run = new ScheduleData { eventID = "popBubbles", startDate = now - 60, endDate = now + 3600, minimumLevel = 1, maximumLevel = 100,
				thresholds = new[] { 2, 5 }.Select(amount => new ThresholdData { amount = amount, rewards = new ThresholdData.RewardInfo[0] }).ToList() };
			GlobalState.Instance.Config.liveEvent.scheduledEvents = new List<ScheduleData> { run };
			GlobalState.SceneService.TransitionToScene("Scenes/Map", true);
			PlayerLoop.Run(2);
			// Its popup, shown on a pause in the map, starts the event's time.
			PlayerLoop.SendMessage(GlobalState.Instance.gameObject, "OnApplicationPause", true);
			GlobalState.EventService.Dispatch(new PreLevelLoadedEvent());
			GlobalState.EventService.Dispatch(new BubbleClearedEvent(null, BubbleDeathType.Pop));
			GlobalState.EventService.Dispatch(new RoundEndEvent(LevelResult.Win, 0));

			var progress = Tracked.Last(e => e.Name == "TaskProgressEvent").Data;
			// Only side content and win streaks report a score.
			Assert.Equal(new object[] { run.EventKey, "goal_0", 0 }, new[] { progress["task_id"], progress["sub_event_id"], progress["score"] });
			// tot_time can't exceed the seconds since the test began.
			Assert.InRange((long)progress["tot_time"], 0L, Util.DateTimeUtil.GetUnixTime() - now);
			Assert.Null(progress["rank"]);
			// An item that no collection set holds has no time.
			Assert.Null(Send(new TaskProgressEvent("no_item", TaskType.CollectionItem))["tot_time"]);
		}

		[Fact]
		public void TaskProgressForPVPCarriesTheRankScoreAndGroup()
		{
			PVPServer.Clear();
			long now = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			// Times are in milliseconds: the event started an hour ago and ends in an hour. A
			// group of 5 takes the single rival Ann along with the player.
			PVPServer.AddEvent("spring", new PVPServer.Event { startTime = now - 3600000, endTime = now + 3600000, minLevel = 1, groupSize = 5 });
			PVPServer.AddRival("spring", "c-ann", "Ann", 3);
			Assert.True(Host.Player.Start());
			// Twenty frames give the PVP replies, which wait on game time, room to arrive.
			PlayerLoop.Run(20);
			GlobalState.User.maxLevel += 5;
			// The test relies on this level-up to make the game report PVP task progress.
			GlobalState.EventService.Dispatch(new LevelUpEvent());
			PlayerLoop.Run(20);
			// The PVP server state is static, so clearing it keeps later tests from seeing this
			// event.
			PVPServer.Clear();

			var pvp = GlobalState.PVPService;
			var progress = Tracked.Last(e => e.Name == "TaskProgressEvent").Data;
			Assert.Equal(new object[] { pvp.User.Position, pvp.User.Progress, pvp.Group.id }, new[] { progress["rank"], progress["score"], progress["sub_event_id"] });
			Assert.Null(progress["tot_time"]);
		}

		[Fact]
		public void SocialLoginCarriesTheClickedRefToItsConnectEvents()
		{
			var connected = new List<SocialConnectEvent>();
			GlobalState.EventService.AddEventHandler<SocialConnectEvent>(connected.Add);
			GlobalState.EventService.Dispatch(new SocialClickEvent("settings_button"));
			GlobalState.Instance.Services.Get<Service.FBService>().LoginWithReadPermissions(null);
			// The start event is tracked right away, before any frame runs; the connect event
			// comes only after the login reply.
			Assert.Equal("settings_button", Tracked.Last(e => e.Name == "SocialConnectStartEvent").Data["social_ref"]);
			PlayerLoop.Run(3);

			Assert.Equal("settings_button", connected.Single().socialRef);
			Assert.Equal(Facebook.Unity.FB.Account.Name, connected[0].result["name"]);
			Assert.Equal("settings_button", Tracked.Last(e => e.Name == "SocialConnectEvent").Data["social_ref"]);

			// An automatic login is never credited to the button clicked before it.
			GlobalState.EventService.Dispatch(new Social.FBLoginBeginEvent(true));
			Assert.Equal("auto_connect", Tracked.Last(e => e.Name == "SocialConnectStartEvent").Data["social_ref"]);
		}

		[Fact]
		public void ItemLoadTimeReplacesTheMaxLevelAndOtherEventsStayHome()
		{
			var load = Send(new ItemLoadStartEvent("map", 2.5f));
			// Here level_cd holds the load time, 2.5, instead of the max level.
			Assert.Equal(2.5f, load["level_cd"]);

			int count = gs.GS.Api.Analytics.TrackedEvents.Count;
			GlobalState.EventService.Dispatch(new GSInitializedEvent());
			GlobalState.EventService.Dispatch(new Slideout.SlideoutStartEvent(null));
			// Neither of these events is tracked, so the count stays the same.
			Assert.Equal(count, gs.GS.Api.Analytics.TrackedEvents.Count);
		}
	}
}
