/*
 * Tests the ad offers and their rewards by driving the running game. Each test queues popups or
 * dispatches events through GlobalState, steps the PlayerLoop so controllers start and replies
 * arrive, then reads the popup's "AdButton" child, the user's counters and AdNetwork.Ads.Shown,
 * the placements shown so far, in order. Offered and PreLevelOffered leave the popup service empty
 * again after each check.
 */
using System.Collections.Generic;
using Advertisements;
using Advertisements.Events;
using Rewards;
using UI.Popup;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AdTests : SideContentTest
	{
		/// <summary>
		/// The popup on top of the popup service; the out-of-lives test expects it to be null once
		/// the watched ad has closed its popup.
		/// </summary>
		private static Popup Current
		{
			get { return GlobalState.PopupService.Current; }
		}

		/// <summary>
		/// Transform.Find gives null when the popup has no child of that name, so reading
		/// .gameObject then throws instead of failing an assertion.
		/// </summary>
		private static GameObject AdButton
		{
			get { return Current.transform.Find("AdButton").gameObject; }
		}

		// Shows the popup, lets its ad controller start and tells whether the ad button is shown.
		private static bool Offered(PopupConfig config)
		{
			GlobalState.PopupService.Enqueue(config);
			PlayerLoop.Step();
			return AdButton.activeSelf;
		}

		private static bool PreLevelOffered()
		{
			bool offered = Offered(new PreLevelPopupConfig { Type = PopupType.PreLevel, level = 1 });
			// Closing without callbacks leaves no popup behind, so the next offer is checked on a
			// fresh popup.
			Current.CloseWithNoCallbacks();
			return offered;
		}

		[Fact]
		public void RequestedAdIsShownAndItsRewardGranted()
		{
			var service = GlobalState.Instance.Services.Get<AdvertisementService>();
			GlobalState.User.purchasables.hearts.quantity = 2;
			var outcomes = new List<string>();
			var request = new AdvertisementRequest
			{
				OnSuccess = () => outcomes.Add("watched"),
				OnFailure = () => outcomes.Add("failed"),
				Reward = new RewardData { name = "hearts", quantity = 1 }
			};
			// Availability follows the check passed in: the same placement is unavailable when it
			// answers false and available when it answers true.
			Assert.False(service.CheckAvailability("out_of_lives", () => false));
			Assert.True(service.CheckAvailability("out_of_lives", () => true));

			// The first request, made before ShowPlacement, fails. The second succeeds and grants
			// its reward, so outcomes read failed then watched and hearts go from 2 to 3.
			GlobalState.EventService.Dispatch(new DisplayAdvertisementEvent("out_of_lives", request));
			PlayerLoop.Step();
			service.ShowPlacement("out_of_lives");
			GlobalState.EventService.Dispatch(new DisplayAdvertisementEvent("out_of_lives", request));
			PlayerLoop.Step();

			Assert.Equal(new[] { "failed", "watched" }, outcomes);
			Assert.Equal(3L, GlobalState.User.purchasables.hearts.quantity);
		}

		[Fact]
		public void PreLevelAdAfterTwoLossesGrantsTheWeightedBoosterOncePerLevel()
		{
			// Level 1 unlocked with two losses on it meets the pre-level offer's conditions, so
			// the button shows as soon as the level popup starts.
			GlobalState.User.maxLevel = 5;
			GlobalState.User.levels[1].timesLost = 2;
			long bombs = GlobalState.User.purchasables.boosters.bomb;
			EnterLevelHelper.GoToLevel(1, LevelType.Normal, "Level_1");
			PlayerLoop.Step();
			Assert.True(AdButton.activeSelf);
			// Fireworks open at level 10, so below it the bomb is the only reward.
			Assert.Equal("+1", AdButton.transform.Find("Quantity").GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal("bomb_icon", AdButton.transform.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);

			Current.GetComponent<PreLevelAdvertisementController>().ShowAdvertisement();
			// The button hides as soon as the ad is asked for, before the reply comes a frame
			// later.
			Assert.False(AdButton.activeSelf);
			PlayerLoop.Step();

			Assert.Equal(new[] { "pre_level" }, AdNetwork.Ads.Shown);
			Assert.Equal(bombs + 1, GlobalState.User.purchasables.boosters.bomb);
			// The level now counts one ad; this is what makes the last check refuse a second
			// offer.
			Assert.Equal(1, GlobalState.User.levels[1].pgb_timesPerLevel);
			// The ad is stamped with the current Unix time, allowing up to 5 s of drift.
			Assert.InRange(GlobalState.User.advertisement.lastPreLevelAd, Util.DateTimeUtil.GetUnixTime() - 5, Util.DateTimeUtil.GetUnixTime());
			Assert.False(AdButton.activeSelf);
			Current.CloseWithNoCallbacks();
			// One ad a level.
			Assert.False(PreLevelOffered());
		}

		[Fact]
		public void PreLevelAdNeedsTheActiveFlagTheLevelTheLossesAndANonPayer()
		{
			// Each step changes one condition from the last passing state. With maxLevel at its
			// default the offer is refused; at 5 it passes; one loss, a payer, or the active flag
			// switched off each refuses it.
			GlobalState.User.levels[1].timesLost = 2;
			Assert.False(PreLevelOffered());
			GlobalState.User.maxLevel = 5;
			Assert.True(PreLevelOffered());
			GlobalState.User.levels[1].timesLost = 1;
			Assert.False(PreLevelOffered());
			GlobalState.User.levels[1].timesLost = 2;
			GlobalState.User.hasPaid = 1;
			Assert.False(PreLevelOffered());
			GlobalState.User.hasPaid = 0;
			GlobalState.Instance.Config.advertisements.preLevel.active = false;
			Assert.False(PreLevelOffered());
		}

		[Fact]
		public void OutOfLivesAdGrantsAHeartAndClosesThePopup()
		{
			GlobalState.User.maxLevel = 5;
			GlobalState.User.purchasables.hearts.quantity = 0;
			EnterLevelHelper.GoToLevel(1, LevelType.Normal, "Level_1");
			PlayerLoop.Step();
			Assert.True(AdButton.activeSelf);

			Current.GetComponent<AdvertisementController>().ShowAdvertisement();
			PlayerLoop.Step();

			// Watching the out-of-lives ad closes its popup and lifts hearts from 0 to 1. The test
			// also expects the lastPreLevelAd stamp to be set.
			Assert.Null(Current);
			Assert.Equal(1L, GlobalState.User.purchasables.hearts.quantity);
			Assert.True(GlobalState.User.advertisement.lastPreLevelAd > 0);
		}

		[Fact]
		public void SideMapPopupsUseTheSideContentConfigs()
		{
			GlobalState.User.maxLevel = 5;
			GoToMap();
			GlobalState.EventService.Dispatch(new LiveEvents.Events.LiveEventContinueEvent());
			PlayerLoop.Step();
			// Side level 1 (-9) counts as 11, under the side out-of-moves minimum of 12; side level 2 passes.
			Level.levelState.levelNumber = -9;
			Assert.False(Offered(new PopupConfig { Type = PopupType.OutOfMoves }));
			Current.CloseWithNoCallbacks();
			Level.levelState.levelNumber = -8;
			Assert.True(Offered(new PopupConfig { Type = PopupType.OutOfMoves }));
			// On a side level the out-of-moves ad uses its own placement, "out_of_moves_side".
			Current.GetComponent<PopCupOutOfMovesAdvertisementController>().ShowAdvertisement();
			PlayerLoop.Step();
			Assert.Equal(new[] { "out_of_moves_side" }, AdNetwork.Ads.Shown);
			Current.CloseWithNoCallbacks();

			// The side pre-level offer is switched off.
			GlobalState.User.levels[-9].timesLost = 2;
			Assert.False(Offered(new PreLevelPopupConfig { Type = PopupType.PreLevel, level = -9 }));
		}
	}
}
