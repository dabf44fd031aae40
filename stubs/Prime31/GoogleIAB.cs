// Stand-in for Prime31's Google Play billing plugin. There is no store: init succeeds, an
// inventory query answers the products asked for (blank price, title from the product id) with
// no purchases, a purchase fails as cancelled and a consume fails. Answers reach
// GoogleIABEventListener on a later frame, on the main thread. Only a test's own call to
// MarkPaidForTest can turn a purchase into a paid one.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        static readonly List<GooglePurchase> started = new List<GooglePurchase>();

        static GoogleIAB() { Engine.Resetting += () => started.Clear(); }

        public static void init(string publicKey)
        {
            Engine.Post(GoogleIABEventListener.BillingSupported);
        }

        public static void queryInventory(string[] skus)
        {
            List<GoogleSkuInfo> found = skus.Select(sku => new GoogleSkuInfo { productId = sku, title = sku, price = string.Empty }).ToList();
            Engine.Post(() => GoogleIABEventListener.QueryInventorySucceeded(new List<GooglePurchase>(), found));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            started.Add(new GooglePurchase { productId = sku, developerPayload = developerPayload });
            Engine.Post(() => GoogleIABEventListener.PurchaseFailed(sku + ": cancelled by the user"));
        }

        public static void consumeProduct(string sku)
        {
            Engine.Post(() => GoogleIABEventListener.ConsumePurchaseFailed(sku + ": nothing to consume"));
        }

        /// <summary>
        /// For tests only, never called by the game, the host or a setting: marks the last purchase
        /// started for the product as paid, adding it to GoogleIABEventListener.Purchases.
        /// Returns it, or null when no purchase of that product was started.
        /// </summary>
        public static GooglePurchase MarkPaidForTest(string sku)
        {
            GooglePurchase purchase = started.LastOrDefault(p => p.productId == sku);
            if (purchase == null) return null;
            started.Remove(purchase);
            GoogleIABEventListener.Purchases.Add(purchase);
            return purchase;
        }
    }

    public class GooglePurchase
    {
        public string productId { get; set; }
        public string developerPayload { get; set; }
    }

    public class GoogleSkuInfo
    {
        public string productId { get; set; }
        public string title { get; set; }
        public string price { get; set; }
    }

    /// <summary>Prime31's Google Play games player; src only ever returns null of it.</summary>
    public class GPGPlayerInfo
    {
    }
}
