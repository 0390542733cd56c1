using System.Collections.Generic;
using Rewards;
using State;

namespace Service
{
	/// <summary>
	/// Gives the reward registered for a reward type: each booster by its property name, "hearts",
	/// "unlimitedHearts", and each collection item and set by its ID. Any other type gets a
	/// reward that grants nothing.
	/// </summary>
	public class RewardService
	{
		private const string HEARTS = "hearts";
		private const string UNLIMITED_HEARTS = "unlimitedHearts";

		private readonly Dictionary<string, Reward> rewards = new Dictionary<string, Reward>();
		private readonly Reward defaultReward = new NullReward();

		public RewardService()
		{
			rewards[HEARTS] = new HeartsReward();
			rewards[UNLIMITED_HEARTS] = new UnlimitedHeartsReward();
			foreach (var property in typeof(Boosters).GetProperties())
			{
				if (property.PropertyType == typeof(long) && property.GetIndexParameters().Length == 0)
				{
					rewards[property.Name] = new BoosterReward(property.Name);
				}
			}
			foreach (var set in GlobalState.Collectables.Sets)
			{
				rewards[set.ID] = new CollectionSetReward(set.ID);
				foreach (var item in set.Items)
				{
					rewards[item.ID] = new CollectionItemReward(item.ID);
				}
			}
		}

		public Reward Create(string rewardType)
		{
			Reward reward;
			return rewards.TryGetValue(rewardType, out reward) ? reward : defaultReward;
		}
	}
}
