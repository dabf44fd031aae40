using System.Collections.Generic;
using Prime31;
using Protocol;
using UnityEngine;

/// <summary>
/// Hears Google Play billing. A paid purchase waits in Purchases while the server deals its order
/// (RltDealOrder consumes it then); a cancelled or failed one frees the shop for the next.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour
{
    /// <summary>The paid purchases not yet consumed.</summary>
    public static List<GooglePurchase> Purchases = new List<GooglePurchase>();

    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
    }

    /// <summary>
    /// The store's price of each product asked about, which the shop's packs show.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent: " + skus.Count + " products, " + purchases.Count + " purchases");
        foreach (GoogleSkuInfo sku in skus)
        {
            GoogleAndAppStroeSDKBinding.PriceDic[sku.productId] = sku.price;
        }
    }

    /// <summary>
    /// The payload is "serverID,orderID" (GoogleAndAppStroeSDKBinding.PurchaseProduct); the order
    /// goes to the server with the store's receipt, as Android's channel 0.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase.productId);
        Purchases.Add(purchase);
        string orderID = purchase.developerPayload.Substring(purchase.developerPayload.LastIndexOf(",") + 1);
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(new ReqDealOrder(int.Parse(orderID), 0, purchase.productId, purchase.originalJson));
    }

    /// <summary>
    /// Nothing was bought: the shop takes the next purchase, and the gift card that waited turns
    /// its button back on.
    /// </summary>
    void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);
        ShopUI.IsBuying = false;
        if (UIManager.Instance.ContainsUI("ShopUI"))
        {
            ((ShopUI)UIManager.Instance.GetUI("ShopUI")).RefreshGiftBtnState();
        }
        if (UIManager.Instance.ContainsUI("PopUpActivityUI") && ((PopUpActivityUI)UIManager.Instance.GetUI("PopUpActivityUI")).GiftUIObj)
        {
            ((PopUpActivityUI)UIManager.Instance.GetUI("PopUpActivityUI")).GiftUIObj.RefreshGiftBtnState();
        }
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase.productId);
        Purchases.RemoveAll(p => p.productId == purchase.productId);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
}
