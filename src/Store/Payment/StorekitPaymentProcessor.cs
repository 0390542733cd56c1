/*
 * Wraps one Storekit purchase so the store analytics can read it through IPaymentProcessor. Every
 * property reads the wrapped purchase when it is called. StoreService builds one of these for each
 * paid purchase and passes it to its analytics.
 */
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Velvovik.Storekit.api;

namespace Store.Payment
{
	/// <summary>
	/// A purchase completed by the Storekit billing SDK.
	/// </summary>
	public class StorekitPaymentProcessor : IPaymentProcessor
	{
		private readonly StorekitPurchase purchase;

		public StorekitPaymentProcessor(StorekitPurchase purchase)
		{
			this.purchase = purchase;
		}

		public Product Product { get { return purchase.Product; } }
		public IPurchaseReceipt Receipt { get { return purchase.Receipt; } }
		public string ResponseCode { get { return purchase.ResponseCode; } }
		public string TransactionID { get { return purchase.TransactionId; } }
		public string MarketID { get { return purchase.MarketId; } }
	}
}
