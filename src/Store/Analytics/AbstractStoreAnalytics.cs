/*
 * Base class for store purchase analytics. Subclasses implement TrackPayment, and callers go
 * through Track, which turns any exception into a warning that names the sku. The helpers build
 * the package, product id and purchase time fields that purchases have in common. They also
 * forward a dictionary of values to GS.Api.Analytics.TrackMTX.
 */
using gs;
using gs.analytics;
using Store.Payment;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Store.Analytics
{
    public abstract class AbstractStoreAnalytics
    {
        private const string EXCEPTION_MESSAGE = "MTX tracking threw exception {0} on sku {1}.";

        protected abstract void TrackPayment(IPaymentProcessor processor);

        public void Track(IPaymentProcessor processor, string sku)
        {
            try
            {
                TrackPayment(processor);
            }
            catch (Exception exp)
            {
                Debug.LogWarningFormat(EXCEPTION_MESSAGE, exp, sku);
            }
        }

        /// <summary>
        /// Uses 0 as purchaseTime when receipt is null. purchasedProduct must not be null, since
        /// its definition id is read without a check.
        /// </summary>
        protected Dictionary<string, object> CollectCommonMTXData(IPurchaseReceipt receipt, Product purchasedProduct)
        {
            var purchaseTime = 0;
            if (receipt != null)
            {
                purchaseTime = receipt.purchaseDate.UnixTime();
            }
            return new Dictionary <string, object>
            {
                { "packageName", Application.bundleIdentifier },
                { "productId", purchasedProduct.definition.id },
                { "purchaseTime", purchaseTime }
            };
        }

        /// <summary>
        /// product_details is optional, but response_code, store_transaction_id and market_id must
        /// be present as strings. A missing key or wrong type throws inside the try and is only
        /// logged, so nothing is sent.
        /// </summary>
        protected void TrackMTXWithData(Dictionary<string, object> values, string sku)
        {
            try
            {
                var trackingData = new MTXTrackingData(sku);
                if (values.ContainsKey("product_details"))
                {
                    trackingData.ProductDetails = values.Get<Dictionary<string, object>>("product_details");
                }
                trackingData.ResponseCode = (string)values["response_code"];
                trackingData.StoreTransactionId = (string)values["store_transaction_id"];
                trackingData.MarketId = (string)values["market_id"];
                GS.Api.Analytics.TrackMTX(trackingData, null);
            }
            catch (Exception exp)
            {
                Debug.LogWarningFormat(EXCEPTION_MESSAGE, exp, sku);
            }
        }
    }
}
