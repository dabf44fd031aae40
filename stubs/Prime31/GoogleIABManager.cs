// Stand-in for Prime31's GoogleIABManager: the billing plugin's events, which the billing
// stand-in (GoogleIAB) raises on the main thread and the game's GoogleIABEventListener hears.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        // A new world starts with no listeners of the last.
        static GoogleIABManager()
        {
            Engine.Resetting += () =>
            {
                billingSupportedEvent = null;
                queryInventorySucceededEvent = null;
                purchaseSucceededEvent = null;
                purchaseFailedEvent = null;
                consumePurchaseSucceededEvent = null;
                consumePurchaseFailedEvent = null;
            };
        }

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }

        internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }

        internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }

        internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }

        internal static void ConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }

        internal static void ConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    }
}
