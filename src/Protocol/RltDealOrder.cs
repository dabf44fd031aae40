/*
 * Completes an in-app purchase once the server reports an order number. The handler scans the
 * purchases held by GoogleIABEventListener and takes the number at the end of each purchase's
 * developer payload. On a match it clears the buying flag, records level-gift bits, consumes the
 * product and loads that order's record from the PlayerIO BigDB table PurchaseOrder. Only when the
 * record's state equals PROCESSED do the remaining steps run: FacebookHandler.Log, the
 * activity-gift record in PlayerPrefs, the purchaser flag and SlotsManager.WhenIbuyCoins.
 */
using Protocol;
using PlayerIOClient;

namespace Protocol
{
    public class RltDealOrder:RltProtocolBase
    {
        /// <summary>
        /// Matched against the number at the end of each purchase's developer payload.
        /// </summary>
        int orderID;
        public RltDealOrder()
        {
        }

        public int OrderID
        {
            set { orderID = value; }
            get { return orderID; }
        }
        
        public override void handler()
        {
            // The loop does not stop at a match, so every stored purchase whose payload ends in
            // this order number is handled.
            for (int i = 0; i < GoogleIABEventListener.Purchases.Count; i++)
            {
                string developerPayload = GoogleIABEventListener.Purchases[i].developerPayload.ToString();
                // Takes the text after the last comma, so "x,y,123" gives "123". With no comma,
                // LastIndexOf returns -1 and the whole payload is used. int.Parse below throws if
                // that text is not an integer.
                string num = developerPayload.Substring(developerPayload.LastIndexOf(",") + 1);
                string productID = GoogleIABEventListener.Purchases[i].productId;
                if(orderID == int.Parse(num))
                {
                    ShopUI.IsBuying = false;
                    CheckIfProductIsLevelGift(productID);
                    GoogleAndAppStroeSDKBinding.ConsumeProduct(GoogleIABEventListener.Purchases[i].productId);
                    if (DataManager.Instance.Client != null)
                    {
                        // The BigDB load reports through a callback, so the steps inside may run
                        // after this loop has moved on. productID and num are declared inside the
                        // loop body, so each callback sees its own values.
                        DataManager.Instance.Client.BigDB.Load("PurchaseOrder", num, (DatabaseObject obj) =>
                        {
                            if (obj.GetInt("state") == (int)ePURCHASE_ORDER_STATE.PROCESSED)
                            {
                                FacebookHandler.Instance.Log(productID);
                                CheckIsBuyActivityGift(productID);
                                CheckAdsShow(productID);
                                SlotsManager.Instance.WhenIbuyCoins(productID);
                            }
                        });
                        GoogleAndAppStroeSDKBinding.ConsumeProduct(GoogleIABEventListener.Purchases[i].productId);
                    }
                }
            }
        }

        /// <summary>
        /// Sets one LevelGiftMask bit per level-gift product, adding the bit only when it is clear
        /// so a repeat purchase cannot carry into the next bit. For example, mask 0x05 with
        /// level_gift_10 becomes 0x07, and a second level_gift_10 leaves it at 0x07. Any other
        /// product leaves the mask alone and skips the refreshes.
        /// </summary>
        private void CheckIfProductIsLevelGift(string productID)
        {
            bool isSucceedBuy = true;
            switch (productID)
            {
                case "level_gift_5":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x01) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x01;
                    }
                    break;
                case "level_gift_10":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x02) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x02;
                    }
                    break;
                case "level_gift_20":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x04) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x04;
                    }
                    break;
                case "level_gift_30":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x08) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x08;
                    }
                    break;
                case "level_gift_50":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x10) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x10;
                    }
                    break;
                case "level_gift_60":
                    if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & 0x20) == 0)
                    {
                        PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask += 0x20;
                    }
                    break;
                default: isSucceedBuy = false;
                    break;
            }
            // Refreshes happen only for level-gift products, and only for the panels that are
            // open.
            if(isSucceedBuy && UIManager.Instance.ContainsUI("PopUpLevelGiftUI"))
            {
                ((PopUpLevelGiftUI)UIManager.Instance.GetUI("PopUpLevelGiftUI")).Refresh();
            }

            if(isSucceedBuy && UIManager.Instance.ContainsUI("ShopUI"))
            {
                ((ShopUI)UIManager.Instance.GetUI("ShopUI")).RefreshUI();
            }
        }

        /// <summary>
        /// Products equal to the first entry of the coins or cash shop configuration return early.
        /// Any other product sets PurchasedUser and refreshes the shop and the activity gift panel
        /// when they are shown.
        /// </summary>
        private void CheckAdsShow(string productID)
        {
            if (productID == JsonManager.Instance.coinsShopConfigure[0].ProductID || productID == JsonManager.Instance.cashShopConfigure[0].ProductID)
                return;
            PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser = true;
            if (UIManager.Instance.ContainsUI("ShopUI"))
            {
                ((ShopUI)UIManager.Instance.GetUI("ShopUI")).RefreshUI();
            }
            if(UIManager.Instance.ContainsUI("PopUpActivityUI"))
            {
                // The gift panel is refreshed only if GiftUIObj tests true.
                if (((PopUpActivityUI)UIManager.Instance.GetUI("PopUpActivityUI")).GiftUIObj)
                {
                    ((PopUpActivityUI)UIManager.Instance.GetUI("PopUpActivityUI")).GiftUIObj.Refresh();
                }
            }
        }

        /// <summary>
        /// Records the product in a per-player PlayerPrefs string keyed by "ActivityGiftProductId"
        /// plus the player's serverID, but only if it matches an activity gift configuration entry.
        /// Entries are joined with "+", so stored "a" plus product "b" gives "a+b". The scan stops
        /// at the first matching entry.
        /// </summary>
        private void CheckIsBuyActivityGift(string productid)
        {
            for (int i = 0; i < JsonManager.Instance.activityGiftConfigure.Count; i++)
            {
                if (JsonManager.Instance.activityGiftConfigure[i].ProdctId == productid)
                {
                    if (UnityEngine.PlayerPrefs.GetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID) == string.Empty)
                    {
                        UnityEngine.PlayerPrefs.SetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID, productid);
                    }
                    else
                    {
                        UnityEngine.PlayerPrefs.SetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID, UnityEngine.PlayerPrefs.GetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID) + "+" + productid);
                    }
                    break;
                }
            }
        }
    }
}
