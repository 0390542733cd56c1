using System.Collections.Generic;

namespace GameConfig
{
	/// <summary>
	/// The coin store: its stores (entries) and the items (SKUs) each sells. With EnableV2 the "defaultv2" store is
	/// used instead of "default".
	/// </summary>
	public class StoreConfig
	{
		public bool EnableV2;
		public List<StoreEntry> entries;

		public class StoreEntry
		{
			public string storeName;
			public List<StoreItem> skus;
		}

		public class StoreItem
		{
			public string sku;
			public int coins;
			public string titleKey;
			public string imageName;
			public int discountPercentage;
			public int multiplierCountBadge;
			public BundledItem[] bundledItems;
		}

		/// <summary>
		/// An item given with the coins; unlimited lives count in seconds.
		/// </summary>
		public class BundledItem
		{
			public string itemID;
			public int quantity;
		}
	}
}
