using System;
using AdNetwork;
using Advertisements.Events;

namespace Advertisements
{
	/// <summary>
	/// Rewarded ads over the ad network: whether a placement can be offered, requesting its ad, and showing it when a
	/// popup asks (DisplayAdvertisementEvent). A watched ad grants the request's reward, then runs OnSuccess; an ad
	/// that fails runs OnFailure.
	/// </summary>
	public class AdvertisementService
	{
		public AdvertisementService()
		{
			Ads.Initialize();
			GlobalState.EventService.Persistent.AddEventHandler<DisplayAdvertisementEvent>(OnDisplayAdvertisement);
		}

		public bool CheckAvailability(string placementName, Func<bool> isEligible)
		{
			return Ads.IsAvailable(placementName) && isEligible();
		}

		public void ShowPlacement(string placementName)
		{
			Ads.Request(placementName);
		}

		private void OnDisplayAdvertisement(DisplayAdvertisementEvent displayEvent)
		{
			AdvertisementRequest request = displayEvent.request;
			Ads.Show(displayEvent.placementName, result =>
			{
				if (result == ShowResult.Watched)
				{
					GlobalState.RewardService.Create(request.Reward.name).Apply(request.Reward.quantity);
					if (request.OnSuccess != null)
					{
						request.OnSuccess();
					}
				}
				else if (request.OnFailure != null)
				{
					request.OnFailure();
				}
			});
		}
	}
}
