/*
 * Shows one diamond pack from the cash shop configuration row at an index and starts its purchase.
 * InitData must run before OnPressBuyHandler, since it sets the product ID, store price and
 * VIP-scaled diamond amount that the handler queues and sends.
 */
using UnityEngine;

public class DiamondComponentUI : BaseUI {
    public static bool IsBuyFinish = true;
    public UISprite BackGroundSpr;
    public UILabel DiamondNum;
    public UILabel MaxDiamondNum;
    public UISprite Icon;
    public UILabel VipLabel;
    public Transform VipIcon;
    public GameObject DiamondBtn;
    public string productID;
    public UILabel Price;
    public UISprite Line;
    public GameObject AdsObj;
    public UILabel TitleLabel;
    private CashShopConfigure configure;

    private long Diamond;

    /// <summary>
    /// Purchasing users get the ads object hidden and a centred 330-wide title; others get a
    /// 240-wide title shifted left 45 to make room for it. Index 2 reads title entry 767.
    /// </summary>
    public void InitData (int index) {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser) {
            NGUITools.SetActive(AdsObj, false);
            TitleLabel.transform.localPosition = new Vector3(0, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 330;
            
        } else {
            NGUITools.SetActive(AdsObj, true);
            TitleLabel.transform.localPosition = new Vector3(-45, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 240;
        }
        TitleLabel.text = JsonManager.Instance.languageConfigure[765 + index];
        configure = JsonManager.Instance.cashShopConfigure[index];
        DiamondNum.text = MathHelper.Instance.SetCoinsShow(configure.DefaultCash) + " " + JsonManager.Instance.languageConfigure[50];
        productID = configure.ProductID;
        VipLabel.text = MathHelper.Instance.Get888Comma888FormatString(configure.VIP_Exp);
        // Placed only while x is still zero, so later calls keep the first position.
        if (VipIcon.localPosition.x == 0) {
            VipIcon.localPosition = new Vector3(-(VipLabel.width / 2) + 10, VipIcon.localPosition.y, 0);
        }

        // The last matching store price wins; with no match Price keeps its earlier text.
        foreach (var item in GoogleAndAppStroeSDKBinding.PriceDic) {
            if (item.Key == configure.ProductID) {
                Price.text = item.Value;
            }
        }
        DiamondNum.transform.localPosition = new Vector3(-15f, DiamondNum.transform.localPosition.y, DiamondNum.transform.localPosition.z);
        // VIP level 1 reads the first VIP row; the scaled amount is truncated to whole diamonds.
        Diamond = (long)(configure.DefaultCash * JsonManager.Instance.vipConfigure[MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].JewelsPurchase);
    }
    public void OnPressBuyHandler () {
        // The shared flag blocks presses on every shop entry while set and is not cleared here.
        if (!ShopUI.IsBuying) {
            ShopUI.IsBuying = true;

            GoldAndDiamondData data = new GoldAndDiamondData("ShopUI", 0, Diamond, Icon.transform, false, 0);
            GoldAndDiamongManager.Instance.Add(data);
            // No request is sent on platforms other than Android and iPhone.
            if (Application.platform == RuntimePlatform.Android) {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(0, productID);
            } else if (Application.platform == RuntimePlatform.IPhonePlayer) {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(1, productID);
            }
        }
    }



    public void Refresh () {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser) {
            NGUITools.SetActive(AdsObj, false);
            TitleLabel.transform.localPosition = new Vector3(0, TitleLabel.transform.localPosition.y, 0);
            TitleLabel.width = 330;
        }
    }

}
