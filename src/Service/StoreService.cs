using GameConfig;
using Store;
using Store.Analytics;
using Store.Details;
using Store.Payment;
using Velvovik.Storekit.api;

namespace Service
{
	/// <summary>
	/// The coin store over the Storekit billing SDK: the prices of the SKUs, and buying one. A paid purchase grants
	/// the store item's coins and bundled items, is tracked by the store analytics and sends PurchaseSuccessEvent; a
	/// purchase that fails sends PurchaseFailureEvent and grants nothing.
	/// </summary>
	public class StoreService
	{
		private const string UNLIMITED_LIVES = "unlimited_lives";
		private const string UNLIMITED_HEARTS_REWARD = "unlimitedHearts";

		private readonly AbstractStoreAnalytics analytics = new StorekitStoreAnalytics();

		public StoreService()
		{
			Storekit.Initialize(new StorekitProductDetailsProvider());
		}

		public string LocalizedPriceStringForSKU(string sku)
		{
			return Storekit.GetLocalizedPrice(sku);
		}

		public void BuySKU(string sku)
		{
			Storekit.Purchase(sku, OnPurchased, OnPurchaseFailed);
		}

		private void OnPurchased(StorekitPurchase purchase)
		{
			string sku = purchase.Product.definition.id;
			StoreConfig.StoreItem storeItem = StoreHelper.FindStoreItem(GlobalState.Instance.Config.stores, sku);

			GlobalState.User.hasPaid++;
			GlobalState.User.purchasables.coins.quantity += storeItem.coins;
			foreach (StoreConfig.BundledItem bundledItem in storeItem.bundledItems)
			{
				// The store's unlimited lives are the unlimited-hearts reward; other items are rewards of their own id.
				string rewardType = bundledItem.itemID == UNLIMITED_LIVES ? UNLIMITED_HEARTS_REWARD : bundledItem.itemID;
				GlobalState.RewardService.Create(rewardType).Apply(bundledItem.quantity);
			}

			analytics.Track(new StorekitPaymentProcessor(purchase), sku);
			GlobalState.EventService.Dispatch(new PurchaseSuccessEvent(storeItem, purchase.TransactionId));
		}

		private void OnPurchaseFailed(StorekitPurchaseFailure failureReason)
		{
			GlobalState.EventService.Dispatch(new PurchaseFailureEvent(failureReason));
		}
	}
}
