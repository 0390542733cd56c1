/*
 * Builds the details shown for one Storekit product. It finds the store item by productId in the
 * configured stores and lists coins first, with the item's coin amount and the user's balance
 * after adding it. Each bundled item follows with its quantity, and the list is wrapped with the
 * user's max level and a scene flag.
 */
using System.Collections.Generic;
using GameConfig;
using Velvovik.Storekit.api;
using Util;

namespace Store.Details
{
    /// <summary>
    /// Storekit product details provider.
    /// </summary>
	public class StorekitProductDetailsProvider : IProductDetailsProvider
	{
		public StorekitProductDetailsProvider()
		{	
		}

		public StorekitProductDetails GetProductDetails(string productId)
		{
			StoreConfig.StoreItem storeItem = StoreHelper.FindStoreItem(Util.SingletonBehaviour<GlobalState>.Instance.Config.stores, productId);
			List<StorekitItemDetails> rewards = new List<StorekitItemDetails>();
			// Example: a user holding 500 coins and an item worth 200 give a coins entry of "200"
			// and "700".
			long currentCoinQuantity = GlobalState.User.purchasables.coins.quantity + storeItem.coins;
			rewards.Add(new StorekitItemDetails("coins", storeItem.coins.ToString(), currentCoinQuantity.ToString()));

			// all of the other stuff
			foreach(StoreConfig.BundledItem bundledItem in storeItem.bundledItems)
			{
				string quantity = bundledItem.quantity.ToString();
				// Bundled items get no running total here, so the same quantity fills both values.
				rewards.Add(new StorekitItemDetails(bundledItem.itemID, quantity, quantity));
			}
            
			// The second argument is "0" when the active scene is the map, otherwise "1".
			StorekitProductDetails details = new StorekitProductDetails(GlobalState.User.maxLevel.ToString(), (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Scenes/Map" ? 0 : 1).ToString(), string.Empty, rewards);
			return details;
		}
	}
}
