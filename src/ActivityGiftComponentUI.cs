/*
 * One purchasable gift card. Init lays out the title by purchase status and popup state, parses
 * the asset string into coin, cash and box labels, and adds each item to a running value total for
 * the percentage label. It then fills the store price for the product id and applies the bought
 * mask through RefreshUI. OnPressHandler starts a purchase: it sets ShopUI's static purchase
 * state, queues the gold and diamond amounts for the reward fly-in and sends the platform's
 * purchase request. Show resets the mask, button and labels, and RefreshUI reads a list of bought
 * product ids from PlayerPrefs.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class ActivityGiftComponentUI : BaseUI {
    public UILabel Title;
    public UIButtonScale BuyScaleBtn;
    public UIButton BuyBtn;
    public UISprite Icon;
    public UILabel Price;
    public UISprite BackGroundSpr;

    public int Bgwidth;
    public string productId;
    public int index;
    public GameObject MaskSpr;
    public UILabel MultipleLabel;
    public UILabel CoinsLabel;
    public UILabel CashLabel;
    public UILabel BoxLabel;
    public GameObject AdsObj;

    /// <summary>
    /// Running totals for the percentage label; SetMultipleShow clears them after each Init.
    /// </summary>
    private float Totalreward;
    private int currentCash;
    private long Gold;
    private long Diamond;

    
    public override void Show()
    {
        if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
        {
            // Inside the popup the icon starts at scale 0.67, and on layouts wider than 1024 it
            // grows by screenRationToNormal - 1; e.g. a ratio of 1.2 gives 0.87 on x and y.
            this.Icon.transform.localScale = new Vector3(0.67f, 0.67f, 0.67f);
            if (UIManager.defaultWidth > 1024)
            {
                float temp = UIManager.screenRationToNormal - 1;
                Icon.transform.localScale = new Vector3(Icon.transform.localScale.x + temp, Icon.transform.localScale.y + temp);
            }
        }

        // Labels are hidden here, and Init shows them again only for the item types present.
        this.MaskSpr.SetActive(false);
        this.BuyBtn.isEnabled = true;
        NGUITools.SetActive(this.CoinsLabel.gameObject, false);
        NGUITools.SetActive(this.CashLabel.gameObject, false);
        NGUITools.SetActive(this.BoxLabel.gameObject, false);
    }

    public void Init(string prodctId,string assets,int index,int mark,string iconName)
    {
        // Players flagged as purchasers get no ads badge and a centred, wider title; for others
        // the title shifts left to make room for the badge. Widths shrink in both cases when the
        // popup's gift panel is active.
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            NGUITools.SetActive(AdsObj, false);
            if(UIManager.Instance.ContainsUI("PopUpActivityUI") && (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).GiftUIObj.gameObject.activeSelf)
            {
                this.Title.transform.localPosition = new Vector3(0, this.Title.transform.localPosition.y, 0);
                this.Title.width = 300;
            }
            else
            {
                this.Title.transform.localPosition = new Vector3(0, this.Title.transform.localPosition.y, 0);
                this.Title.width = 400;
            }
        }
        else
        {
            NGUITools.SetActive(AdsObj, true);
            if (UIManager.Instance.ContainsUI("PopUpActivityUI") && (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).GiftUIObj.gameObject.activeSelf)
            {
                this.Title.transform.localPosition = new Vector3(-28, this.Title.transform.localPosition.y, 0);
                this.Title.width = 224;
            }
            else
            {
                this.Title.transform.localPosition = new Vector3(-38, this.Title.transform.localPosition.y, 0);
                this.Title.width = 300;
            }
        }

        int count = 0;
        this.productId = prodctId;
        this.index = index;
        int type;//物品类型
        string iconPath;//物品名
        foreach (var item in ActivityManager.Instance.GetSingleIcon(assets))
        {
            // Key text before the first comma is the icon name, text after the last comma is the
            // item type, and the value is the amount.
            iconPath = item.Key.Substring(0, item.Key.IndexOf(","));
            type = int.Parse(item.Key.Substring(item.Key.LastIndexOf(",") + 1));

            if (type == 1)
            {
                Gold = long.Parse(item.Value);
                NGUITools.SetActive(this.CoinsLabel.gameObject, true);
                CoinsLabel.text = MathHelper.Instance.SetCoinsShow(long.Parse(item.Value)) + " " + JsonManager.Instance.languageConfigure[49];
            }
            else if (type == 2)
            {
                Diamond = int.Parse(item.Value);
                NGUITools.SetActive(this.CashLabel.gameObject, true);
                CashLabel.text = int.Parse(item.Value) + " " + JsonManager.Instance.languageConfigure[254];
            }
            else if (type == 4)
            {
                NGUITools.SetActive(this.BoxLabel.gameObject, true);
                BoxLabel.text = int.Parse(item.Value) + " " + JsonManager.Instance.languageConfigure[250];
            }

            // Every entry goes to the value total, but only the types and amounts that
            // GetTotalWaredCash matches change it.
            GetTotalWaredCash(type, int.Parse(item.Value));

            count++;
        }

        SetMultipleShow();
        // Price takes the store text whose key equals productId; if nothing matches it keeps its
        // previous text.
        foreach (var item in GoogleAndAppStroeSDKBinding.PriceDic)
        {
            if (item.Key == productId)
            {
                Price.text = item.Value;
            }
        }

        RefreshUI();

        Icon.spriteName = iconName;

        // The first card never shows the ads badge.
        if (this.index == 0)
        {
            NGUITools.SetActive(this.AdsObj, false);
        }
    }

    public void OnPressHandler()
    {
        // The static flag allows one purchase at a time across all cards, and it is not cleared
        // here.
        if (!ShopUI.IsBuying)
        {
            ShopUI.ProductId = productId;
            ShopUI.IsBuying = true;
            BuyBtn.isEnabled = false;
            // The rewards are tagged with ShopUI when the shop is open and with ActivityGiftUI
            // otherwise; both fly from this card's icon.
            if (UIManager.Instance.ContainsUI("ShopUI"))
            {
                GoldAndDiamondData goldData = new GoldAndDiamondData("ShopUI", this.Gold, 0, this.Icon.transform, false, 0);
                GoldAndDiamongManager.Instance.Add(goldData);

                GoldAndDiamondData diamondData = new GoldAndDiamondData("ShopUI", 0, this.Diamond, this.Icon.transform, false, 0);
                GoldAndDiamongManager.Instance.Add(diamondData);
            }
            else
            {
                GoldAndDiamondData goldData = new GoldAndDiamondData("ActivityGiftUI", this.Gold, 0, this.Icon.transform, false, 0);
                GoldAndDiamongManager.Instance.Add(goldData);

                GoldAndDiamondData diamondData = new GoldAndDiamondData("ActivityGiftUI", 0, this.Diamond, this.Icon.transform, false, 0);
                GoldAndDiamongManager.Instance.Add(diamondData);
            }


            // Store code 0 is sent on Android and 1 on iPhone; other platforms send no request.
            if (Application.platform == RuntimePlatform.Android)
            {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(0, productId);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(1, productId);
            }

        }
    }

    public void RefreshUI()
    {
        // The saved value is a '+'-separated list of bought product ids, kept per server; a match
        // masks the card and disables its button. This method never unmasks a card, so Show is
        // what clears the mask.
        if (PlayerPrefs.GetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID) != string.Empty)
        {
            string products = PlayerPrefs.GetString("ActivityGiftProductId" + PlayerDataManager.Instance.currRoledata.serverID);
            string[] productIds = products.Split('+');

            for (int i = 0; i < productIds.Length; i++)
            {
                if (productIds[i] == this.productId)
                {
                    this.MaskSpr.SetActive(true);
                    this.BuyBtn.isEnabled = false;
                    return;
                }
            }
        }
    }

    private void GetTotalWaredCash(int type, int data)
    {
        // Only the exact amounts listed add to the total: gold 5000 adds 37.5, 20000 adds 120 and
        // 60000 adds 300. Any cash amount is added as is and sets currentCash only for 45, 200 and
        // 500, and each box adds 15.
        if (type == 1)
        {
            if (data == 5000)
            {
                Totalreward += (data / 4000.0f) * 30;
            }

            if (data == 20000)
            {
                Totalreward += (data / 15000.0f) * 90;
            }

            if (data == 60000)
            {
                Totalreward += (data / 40000.0f) * 200;
            }
        }

        if (type == 2)
        {
            Totalreward += data;
            if (data == 45)
            {
                currentCash = 30;
            }

            if (data == 200)
            {
                currentCash = 90;
            }

            if (data==500)
            {
                currentCash = 200;
            }
        }

        if (type == 4)
        {
            Totalreward += (data * 15);
        }
    }

    private void SetMultipleShow()
    {
            // Shows the share of the total that currentCash does not cover. Example: gold 5000 and
            // cash 45 give a total of 82.5 and currentCash 30, so (1 - 30 / 82.5) * 100 = 63.6,
            // shown as 63%.
            float temp = (1 - (currentCash / Totalreward)) * 100;
            this.MultipleLabel.text = ((int)temp).ToString() + "%";
        
        Totalreward = 0;
        currentCash = 0;
    }

    public void SetShow()
    {
    }
}
