using System.Collections.Generic;
using Advertisements;
using Advertisements.Events;
using Rewards;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AdTests : SavedStateTest
	{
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
			Assert.False(service.CheckAvailability("out_of_lives", () => false));
			Assert.True(service.CheckAvailability("out_of_lives", () => true));

			GlobalState.EventService.Dispatch(new DisplayAdvertisementEvent("out_of_lives", request));
			PlayerLoop.Step();
			service.ShowPlacement("out_of_lives");
			GlobalState.EventService.Dispatch(new DisplayAdvertisementEvent("out_of_lives", request));
			PlayerLoop.Step();

			Assert.Equal(new[] { "failed", "watched" }, outcomes);
			Assert.Equal(3L, GlobalState.User.purchasables.hearts.quantity);
		}
	}
}
