/*
 * Turns a processed payment into the data sent with the purchase analytics. It combines the common
 * product and receipt details with the store's response code, transaction ID and market ID, and
 * tracks them under the product's id.
 */
using System.Collections.Generic;
using Store.Payment;

namespace Store.Analytics
{
	/// <summary>
	/// Tracks a Storekit payment with the backend's purchase (MTX) analytics.
	/// </summary>
	public class StorekitStoreAnalytics : AbstractStoreAnalytics
	{
		protected override void TrackPayment(IPaymentProcessor processor)
		{
			var values = new Dictionary<string, object>
			{
				{ "product_details", CollectCommonMTXData(processor.Receipt, processor.Product) },
				{ "response_code", processor.ResponseCode },
				{ "store_transaction_id", processor.TransactionID },
				{ "market_id", processor.MarketID }
			};
			TrackMTXWithData(values, processor.Product.definition.id);
		}
	}
}
