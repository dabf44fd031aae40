// Stand-in for Prime31's billing event listener: it keeps the paid purchases that the game
// reads and logs each answer of the billing stand-in (GoogleIAB) as a line.
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public static class GoogleIABEventListener
{
    /// <summary>The paid purchases not yet consumed. Only GoogleIAB.MarkPaidForTest adds one.</summary>
    public static List<GooglePurchase> Purchases = new List<GooglePurchase>();

    static GoogleIABEventListener() { Engine.Resetting += () => Purchases.Clear(); }

    internal static void BillingSupported() { Debug.Log("billingSupportedEvent"); }

    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent: " + skus.Count + " products, " + purchases.Count + " purchases");
    }

    internal static void PurchaseFailed(string error) { Debug.Log("purchaseFailedEvent: " + error); }

    internal static void ConsumePurchaseFailed(string error) { Debug.Log("consumePurchaseFailedEvent: " + error); }
}
