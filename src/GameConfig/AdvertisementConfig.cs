using System.Collections.Generic;
using Rewards;

namespace GameConfig
{
	/// <summary>
	/// The rewarded-ad offers of the pre-level, out-of-moves and out-of-hearts popups, on the main map and on side
	/// content maps.
	/// </summary>
	public class AdvertisementConfig
	{
		public AdvertisementConfigDefinition preLevel;
		public AdvertisementConfigDefinition outOfMoves;
		public AdvertisementConfigDefinition outOfHearts;
		public AdvertisementConfigDefinition outOfMovesSideContent;
		public AdvertisementConfigDefinition preLevelSideContent;
		public AdvertisementConfigDefinition outOfHeartsSideContent;

		/// <summary>
		/// One offer: its ad placement, the weighted rewards, the chance (in percent) for payers and non-payers,
		/// the levels it is open to, how often the level must have been lost and how many ads a level allows
		/// (-1: no limit).
		/// </summary>
		public class AdvertisementConfigDefinition
		{
			public string PlacementName;
			public List<RewardData> rewards;
			public float payerProbability;
			public float nonPayerProbability;
			public int minLevelUnlocked;
			public int maxLevelUnlocked;
			public bool active;
			public int timesMustLost;
			public int timesPerLevel;
		}
	}
}
