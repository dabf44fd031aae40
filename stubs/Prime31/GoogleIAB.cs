// Stand-in for Prime31's Google Play billing plugin. There is no store: init succeeds, an
// inventory query answers the products asked for (blank price, title from the product id) with
// no purchases, a purchase fails as cancelled and a consume of nothing paid fails. Answers reach
// the game as GoogleIABManager's events on a later frame, on the main thread. Only a test's own
// call to MarkPaidForTest can make a purchase a paid one, which a consume then takes back.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        static readonly List<string> markedPaid = new List<string>();
        static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

        static GoogleIAB() { Engine.Resetting += () => { markedPaid.Clear(); owned.Clear(); }; }

        public static void init(string publicKey)
        {
            Engine.Post(GoogleIABManager.BillingSupported);
        }

        public static void queryInventory(string[] skus)
        {
            List<GoogleSkuInfo> found = skus.Select(sku => new GoogleSkuInfo { productId = sku, title = sku, price = string.Empty }).ToList();
            Engine.Post(() => GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), found));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!markedPaid.Remove(sku))
            {
                Engine.Post(() => GoogleIABManager.PurchaseFailed(sku + ": cancelled by the user"));
                return;
            }
            GooglePurchase purchase = new GooglePurchase { productId = sku, developerPayload = developerPayload };
            purchase.originalJson = JsonSerializer.Serialize(new { purchase.productId, purchase.developerPayload, purchaseState = 0 });
            owned.Add(purchase);
            Engine.Post(() => GoogleIABManager.PurchaseSucceeded(purchase));
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
            if (purchase == null)
            {
                Engine.Post(() => GoogleIABManager.ConsumePurchaseFailed(sku + ": nothing to consume"));
                return;
            }
            owned.Remove(purchase);
            Engine.Post(() => GoogleIABManager.ConsumePurchaseSucceeded(purchase));
        }

        /// <summary>
        /// For tests only, never called by the game, the host or a setting: the next purchase of the
        /// product is paid, and reaches the game as a succeeded purchase instead of a cancelled one.
        /// </summary>
        public static void MarkPaidForTest(string sku)
        {
            markedPaid.Add(sku);
        }
    }

    public class GooglePurchase
    {
        public string productId { get; set; }
        public string developerPayload { get; set; }
        /// <summary>The purchase as the store wrote it, the receipt a server checks.</summary>
        public string originalJson { get; set; }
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
