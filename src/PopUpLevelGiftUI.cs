/*
 * Offers a discounted purchase pack tied to the player's level tier. GetGiftType maps the player
 * level to an index into the parallel arrays of product ids, prices, time limits and tier levels,
 * and into DataManager's gift list. The static checks decide whether to create the popup, using
 * one bit per tier in LevelGiftMask. Show fills the popup for the stored index, the buy handler
 * requests the purchase and queues reward animations, and Refresh switches the popup to its
 * received state.
 */
using UnityEngine;

/// <summary> 等级礼包 </summary>
public class PopUpLevelGiftUI : BaseUI
{
    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;

    public Transform AssetsStartTrans1;
    public Transform AssetsStartTrans2;
    public UIButton BuyButton;//充值
    public UILabel OriginalPriceLabel;//原价
    public UILabel CurrentPriceLabel;//现价
    public GameObject ReceivedObj;//已获得
    public UISprite RedLineSpr;
    public UILabel TimeLimitDescriptionLabel;
    public UISprite PriceOffSpr;

    public UITexture Tex;
    public UISprite Cuelevel;
    public UILabel CueNameLabel;
    public UISprite LevelValueSpr;

    public UILabel[] AssetsValueLabel;
    public Transform[] AssetsTrans;

    CueConfigure cueConfigure;
    int giftType;
    //android礼包ID
    string[] productsId = new string[] { "level_gift_5", "level_gift_10", "level_gift_20", "level_gift_30", "level_gift_50", "level_gift_60" };
    /// <summary>
    /// Indexed by giftType together with productsId, currentPrice, limitTime and level, so these
    /// arrays must keep the same order.
    /// </summary>
    float[] originalPrice = new float[] { 2.99f, 17.99f, 39.99f, 49.99f, 119.99f, 199.99f };
    float[] currentPrice = new float[] { 0.99f, 4.99f, 9.99f, 9.99f, 19.99f, 19.99f };
    int[] limitTime = new int[] { 2, 2, 3, 5, 7, 7 };
    /// <summary> 礼包等级 </summary>
    static int[] level = new int[] { 5, 10, 20, 30, 50, 60 };

    public override void Show()
    {
        // A negative tier means the player is below the first threshold, and Show then returns
        // before any label or tween is touched.
        if ((giftType = GetGiftType()) < 0)
            return;
        NGUITools.SetActive(ReceivedObj, false);
        // Prices print through float-to-string, so 0.99f shows as $0.99; the strike line is sized
        // to match the original price label.
        OriginalPriceLabel.text = "$" + originalPrice[giftType];
        CurrentPriceLabel.text = "$" + currentPrice[giftType];
        RedLineSpr.width = OriginalPriceLabel.width;
        // The cue, asset amounts and sprites are only filled when the tier's config lists at least
        // one cue, and only the first cue is shown.
        if (DataManager.Instance.LevelGiftConfigure.List[giftType].cueID.Count > 0)//一个球杆
        {
            cueConfigure = JsonManager.Instance.findCueByID(DataManager.Instance.LevelGiftConfigure.List[giftType].cueID[0]);
            CueNameLabel.text = string.Format(JsonManager.Instance.languageConfigure[cueConfigure.Name], JsonManager.Instance.languageConfigure[46]);
            Cuelevel.spriteName = MathHelper.Instance.GetCuesLevel(cueConfigure.ID);
            AssetsValueLabel[0].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].coins);
            AssetsValueLabel[1].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].cash);
            AssetsValueLabel[2].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].box);
            // The cash and box items move right by 300 for each item before them with a nonzero
            // amount; items with zero amounts are hidden.
            AssetsTrans[1].localPosition = new Vector3(DataManager.Instance.LevelGiftConfigure.List[giftType].coins > 0 ? 300 : 0, AssetsTrans[1].localPosition.y, AssetsTrans[1].localPosition.z);
            // For example, coins 0 and cash 500 put cash at x 0 and the box at 300.
            AssetsTrans[2].localPosition = new Vector3((DataManager.Instance.LevelGiftConfigure.List[giftType].coins > 0 ? 300 : 0) + (DataManager.Instance.LevelGiftConfigure.List[giftType].cash > 0 ? 300 : 0), AssetsTrans[2].localPosition.y, AssetsTrans[2].localPosition.z);
            if (DataManager.Instance.LevelGiftConfigure.List[giftType].coins == 0)
            { NGUITools.SetActive(AssetsTrans[0].gameObject, false); }
            if (DataManager.Instance.LevelGiftConfigure.List[giftType].cash == 0)
            { NGUITools.SetActive(AssetsTrans[1].gameObject, false); }
            if (DataManager.Instance.LevelGiftConfigure.List[giftType].box == 0)
            { NGUITools.SetActive(AssetsTrans[2].gameObject, false); }
            TimeLimitDescriptionLabel.text = string.Format(JsonManager.Instance.languageConfigure[741], limitTime[giftType]);
            // Sprite names come from the tier: tier 2 uses off2 and level sprite 20, which
            // MakePixelPerfect resizes to its source size.
            PriceOffSpr.spriteName = "off" + giftType;
            LevelValueSpr.spriteName = level[giftType].ToString();
            LevelValueSpr.MakePixelPerfect();
            Tex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueConfigure.ID);
        }

        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public void OnPressBuyHandler()
    {
        // Android sends 0, and every other platform, iPhone included, keeps 1. The purchase uses
        // the giftType stored by Show.
        int sp = 1;
        if (Application.platform == RuntimePlatform.Android)//android
            sp = 0;
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            sp = 1;
        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct(sp, productsId[giftType]);
        // Coins and cash are queued as two separate animations, each starting from its own
        // transform.
        GoldAndDiamongManager.Instance.Add(new GoldAndDiamondData("PopUpLevelGiftUI",
            DataManager.Instance.LevelGiftConfigure.List[giftType].coins,
            0,
            AssetsStartTrans1,
            false,
            0));
        GoldAndDiamongManager.Instance.Add(new GoldAndDiamondData("PopUpLevelGiftUI",
           0,
           DataManager.Instance.LevelGiftConfigure.List[giftType].cash,
           AssetsStartTrans2,
           false,
           0));
    }

    public void Refresh()
    {
        // Puts the popup into the received state: the buy button is disabled and the prices are
        // replaced by the received marker.
        BuyButton.enabled = false;
        BuyButton.SetState(UIButtonColor.State.Disabled, true);
        NGUITools.SetActive(OriginalPriceLabel.gameObject, false);
        NGUITools.SetActive(CurrentPriceLabel.gameObject, false);
        NGUITools.SetActive(RedLineSpr.gameObject, false);
        NGUITools.SetActive(ReceivedObj, true);
    }

    public void OnPressCloseButtonHandler()
    {
        UIManager.Instance.Hide("PopUpLevelGiftUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpLevelGiftUI");
    }

    public override void Hide()
    {
        // Plays the hide-out tween and fades the mask back, leaving destruction to
        // PlayHideOutFinished.
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    /// <summary> 点击检测 </summary>
    public static void CheckClickToShow()
    {
        // Requires a config entry for every tier, so that the index from GetGiftType is in range.
        // A clear bit giftType in LevelGiftMask means that tier's gift is still open; for example,
        // tier 2 tests bit value 4.
        if (DataManager.Instance.LevelGiftConfigure.List == null || DataManager.Instance.LevelGiftConfigure.List.Count < level.Length)
            return;
        int giftType = GetGiftType();
        if (giftType < 0)
            return;
        if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & (1 << giftType)) == 0)//等级且没打开过
            UIManager.Instance.CreateUI("PopUpLevelGiftUI");
    }

    /// <summary> 用户登陆检测 </summary>
    public static bool CheckNeedShow()
    {
        if (DataManager.Instance.LevelGiftConfigure.List == null || DataManager.Instance.LevelGiftConfigure.List.Count < level.Length)
            return false;
        int giftType = GetGiftType();
        if (giftType < 0)
            return false;
        if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & (1 << giftType)) == 0)//等级且没打开过
        { return true; }
        return false;
    }
    /// <summary>升级监测 </summary>
    public static void CheckLevelUpToShow()
    {
        if (DataManager.Instance.LevelGiftConfigure.List == null || DataManager.Instance.LevelGiftConfigure.List.Count < level.Length)
            return;
        int giftType = GetGiftType();
        if (giftType < 0)
            return;
        // The per-server PlayerPrefs key remembers the last tier shown on level-up and defaults to
        // -1, so each tier pops up once. The key is only written when the gift's bit is clear.
        if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "GiftType", -1) != giftType)//是新增加的礼包
        {
            if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & (1 << giftType)) == 0)//新礼包没打开过
            {
                PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID + "GiftType", giftType);
                UIManager.Instance.CreateUI("PopUpLevelGiftUI");
            }
        }
    }
    /// <summary> 获取礼包页标，为负数是不合法 </summary>
    public static int GetGiftType()
    {
        // Returns the index of the highest threshold at or below the player level. Level 25 stops
        // at 30 and returns 2, level 4 returns -1, and level 70 falls through the loop to 5.
        for (int i = 0; i < level.Length; i++)
        {
            if (level[i] > PlayerDataManager.Instance.currRoledata.userbase.Level)//大于等级
            {
                return i - 1;
            }
        }
        return level.Length - 1;
    }
}
