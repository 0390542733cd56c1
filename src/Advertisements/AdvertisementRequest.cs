using System;
using Rewards;

namespace Advertisements
{
	/// <summary>
	/// An ad to show: the reward for watching it, and what to do once it was watched or failed.
	/// </summary>
	public class AdvertisementRequest
	{
		public Action OnSuccess;
		public Action OnFailure;
		public RewardData Reward;
	}
}
