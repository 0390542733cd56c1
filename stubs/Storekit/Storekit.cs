// Stand-in for the Velvovik Storekit billing SDK (Velvovik.Storekit.api) and the app store behind it, over the Unity
// IAP types (UnityEngine.Purchasing). In process, no network; answers come a frame later. The store answers unpaid:
// a purchase fails with NotPaid unless a test's own call to MarkPaid paid for it first.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Velvovik.Storekit.api
{
    public enum StorekitPurchaseFailure { NotPaid, ProductUnavailable }

    public class StorekitItemDetails
    {
        public StorekitItemDetails(string itemId, string quantity, string total)
        {
            ItemId = itemId;
            Quantity = quantity;
            Total = total;
        }

        public string ItemId { get; private set; }
        public string Quantity { get; private set; }
        public string Total { get; private set; }
    }

    // What the game tells the store about a product when it is bought: the player's level, where it was bought,
    // extra data and the items it gives.
    public class StorekitProductDetails
    {
        public StorekitProductDetails(string level, string placement, string extra, List<StorekitItemDetails> items)
        {
            Level = level;
            Placement = placement;
            Extra = extra;
            Items = items;
        }

        public string Level { get; private set; }
        public string Placement { get; private set; }
        public string Extra { get; private set; }
        public List<StorekitItemDetails> Items { get; private set; }
    }

    public interface IProductDetailsProvider
    {
        StorekitProductDetails GetProductDetails(string productId);
    }

    public class StorekitPurchase
    {
        public Product Product { get; internal set; }
        public IPurchaseReceipt Receipt { get; internal set; }
        public string TransactionId { get; internal set; }
        public string MarketId { get; internal set; }
        public string ResponseCode { get; internal set; }
        public StorekitProductDetails Details { get; internal set; }
    }

    public static class Storekit
    {
        const string MARKET_ID = "standin_store";

        sealed class Receipt : IPurchaseReceipt
        {
            public DateTime purchaseDate { get; internal set; }
        }

        static readonly Dictionary<string, decimal> s_Prices = new Dictionary<string, decimal>();
        static readonly HashSet<string> s_Paid = new HashSet<string>();
        static IProductDetailsProvider s_Provider;

        // Stand-in only: the store's catalog (product id -> price in the store's currency, US dollars).
        public static void AddProduct(string productId, decimal price) => s_Prices[productId] = price;

        // Stand-in only: the player pays for the next purchase of this product.
        public static void MarkPaid(string productId) => s_Paid.Add(productId);

        // Stand-in only: the product details handed to the store with the last purchase.
        public static StorekitProductDetails LastProductDetails { get; private set; }

        // A new session: payments made for an earlier one are gone.
        public static void Initialize(IProductDetailsProvider provider)
        {
            s_Provider = provider;
            s_Paid.Clear();
            LastProductDetails = null;
        }

        // The price in the device's culture; empty for a product the store does not sell.
        public static string GetLocalizedPrice(string productId)
        {
            return s_Prices.TryGetValue(productId, out var price) ? price.ToString("C", CultureInfo.GetCultureInfo("en-US")) : string.Empty;
        }

        public static void Purchase(string productId, Action<StorekitPurchase> onSuccess, Action<StorekitPurchaseFailure> onFailure)
        {
            if (!s_Prices.ContainsKey(productId))
            {
                Later(() => onFailure?.Invoke(StorekitPurchaseFailure.ProductUnavailable));
                return;
            }
            var details = s_Provider?.GetProductDetails(productId);
            LastProductDetails = details;
            if (!s_Paid.Remove(productId))
            {
                Later(() => onFailure?.Invoke(StorekitPurchaseFailure.NotPaid));
                return;
            }
            var purchase = new StorekitPurchase
            {
                Product = new Product(new ProductDefinition(productId)),
                Receipt = new Receipt { purchaseDate = DateTime.UtcNow },
                TransactionId = Guid.NewGuid().ToString("N"),
                MarketId = MARKET_ID,
                ResponseCode = "OK",
                Details = details
            };
            Later(() => onSuccess?.Invoke(purchase));
        }

        static void Later(Action action) => EngineCore.NextFrame.Add(action);
    }
}
