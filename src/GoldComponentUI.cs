/*
 * Shows one gold coin pack from the coins shop configuration row at an index and starts its
 * purchase. Init must run before OnPressBuyHandler, since it stores the product ID, store price
 * and VIP-scaled coin amount the handler uses.
 */
using UnityEngine;

public class GoldComponentUI : BaseUI {
    public UISprite Bg;
    public UISprite Icon;
    public UILabel PriceLabel;
    public UILabel DefalutGoldNum;
    public UILabel MaxGoldNum;
    public UILabel VipLabel;
    public Transform VipIcon;
    public UISprite Line;
    public GameObject AdsObj;
    public string productID;
    public UILabel TitleLabel;
    private long Coins;

    private CoinsShopConfigure GoldConfigure;

    void Awake () {
    }
    /// <summary>
    /// Non-purchasing users see the ads object, so the title narrows to 240 and shifts left 45;
    /// purchasing users get a centred 330-wide title. Index 0 reads title entry 758.
    /// </summary>
    public void Init (int index) {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser) {
            NGUITools.SetActive(AdsObj, false);
            TitleLabel.transform.localPosition = new Vector3(0, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 330;
        } else {
            NGUITools.SetActive(AdsObj, true);
            TitleLabel.transform.localPosition = new Vector3(-45, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 240;
        }
        TitleLabel.text = JsonManager.Instance.languageConfigure[758 + index];
        GoldConfigure = JsonManager.Instance.coinsShopConfigure[index];
        DefalutGoldNum.text = MathHelper.Instance.SetCoinsShow(GoldConfigure.DefaultCoin) + " " + JsonManager.Instance.languageConfigure[49];

        productID = GoldConfigure.ProductID;
        VipLabel.text = MathHelper.Instance.Get888Comma888FormatString(GoldConfigure.VIP_Exp);

        // Only moved while x is zero, so repeated Init calls leave it where it was first set.
        if (VipIcon.localPosition.x == 0) {
            VipIcon.localPosition = new Vector3(-(VipLabel.width / 2) + 10, VipIcon.localPosition.y, 0);
        }

        // Scans every stored price; the last match is shown and no match leaves the old text.
        foreach (var item in GoogleAndAppStroeSDKBinding.PriceDic) {
            if (item.Key == GoldConfigure.ProductID) {
                PriceLabel.text = item.Value;
            }
        }
        DefalutGoldNum.transform.localPosition = new Vector3(-15f, DefalutGoldNum.transform.localPosition.y, DefalutGoldNum.transform.localPosition.z);

        // Level 3 reads the third VIP row; the product is cut to whole coins.
        Coins = (long)(GoldConfigure.DefaultCoin * JsonManager.Instance.vipConfigure[MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].GoldCoinsPurchase);
    }

    public void OnPressBuyHandler () {
        if (!ShopUI.IsBuying) {
            ShopUI.IsBuying = true;
            // Coins fill the gold slot and zero the diamond slot, queued before the store request.
            GoldAndDiamondData data = new GoldAndDiamondData("ShopUI", Coins, 0, Icon.transform, false, 0);
            GoldAndDiamongManager.Instance.Add(data);
            if (Application.platform == RuntimePlatform.Android) {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(0, productID);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(1, productID);
            }
        }
    }

    /// <summary>
    /// Only ever hides the ads object; it never shows it again for non-purchasing users.
    /// </summary>
    public void Refresh () {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser) {
            NGUITools.SetActive(AdsObj, false);
            TitleLabel.transform.localPosition = new Vector3(0, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 330;
        }
    }

}
