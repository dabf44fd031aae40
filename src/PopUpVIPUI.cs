/*
 * Shows the player's VIP tier, progress toward the next tier and the bonuses of every tier, all
 * read from the VIP configuration list. Awake caches the list and fills each tier row. Show reads
 * the player's VIP points, derives the tier through MathHelper, and uses it to set the icons,
 * progress bar, current-tier bonus labels, row positions and scroll position. Each detail button
 * opens an item tips popup at its own anchor with a fixed item ID. The open and close handlers
 * tween the info panel and hide or show the top objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PlayerIOClient;

public class PopUpVIPUI : PopUpMenuBaseUI
{
    //私有变量------------------------------------------------------
    private ItemTipsMode mode;
    /// <summary>
    /// Points held above the current tier's threshold; set by GetCurrVipPoint.
    /// </summary>
    private uint currtierexp;
    /// <summary>
    /// Points between the current and next thresholds; the progress bar's denominator.
    /// </summary>
    private uint nexttierexp;
    /// <summary>
    /// VIP points read in Show; every tier lookup in this class uses it.
    /// </summary>
    private uint currVipPoint;
    //列表
    public UILabel yourtier;
    public UIPanel listnode;
    public List<GameObject> viplist;
    //UIScrollBar
    public UIScrollBar scrollBar;
    public UISprite nowLevel;
    public UILabel nowExp;
    public TweenPosition VipTweenPos;
    public TweenPosition VIpInfoPos;
    public GameObject[] TopObj;
    public GameObject BottomObj;
    private List<VIPConfigure> configure;
    public UISprite currLevelIcon;
    public UISprite nextLevelIcon;
    public UILabel currLevelProgress;
    public UIProgressBar progressbar;
    public UISprite ProgressIcon;
    /// <summary>
    /// Rows filled from configure by index in InitData, so there must be at least as many rows as
    /// configure entries.
    /// </summary>
    public List<VIPItemInfo> vipItemInfo;
    /// <summary>
    /// Y of the first row in ResetItemPosition; each following row is placed 172 units lower.
    /// </summary>
    private int StartY = 0;
    public Transform CurrPointIcon;
    public UILabel MaxLevel;
    public GameObject ProgressObj;
    public UISprite VipIcon;

    //VipInfo
    public UILabel DiamondPurchaseLabel;
    public UILabel VIPBonusLabel;
    public UILabel CoinsPurchaseLabel;
    public UILabel ExpBonusLabel;
    public UILabel FreeCoinsLabel;
    public Transform DiamondTrans;
    public Transform VipTrans;
    public Transform CoinTrans;
    public Transform ExpTrans;
    public Transform FreeCoinTrans;
    public Transform Diamond1Trans;
    public Transform Vip1Trans;
    public Transform Coin1Trans;
    public Transform Exp1Trans;
    public Transform FreeCoin1Trans;
    public UISprite CurrVipIcon;

    void Awake()
    {
        this.yourtier.text = JsonManager.Instance.languageConfigure[25];
        StartY = 0;
        UIName = "PopUpVIPUI";
        configure = JsonManager.Instance.vipConfigure;

        InitData();
    }
    public override void Show()
    {
        base.Show();

        SetVipPoint(PlayerDataManager.Instance.currRoledata.userbase.Vip);

        // A tier equal to the configure count is the top tier, which has no next threshold; that
        // branch shows "8" icons, a full bar and the max-level label.
        if (MathHelper.Instance.GetVipLevel(currVipPoint) != configure.Count)
        {
            nowLevel.spriteName = MathHelper.Instance.GetVipLevel(currVipPoint).ToString();

            ProgressObj.SetActive(true);
            MaxLevel.gameObject.SetActive(false);

            currLevelIcon.spriteName = MathHelper.Instance.GetVipLevel(currVipPoint).ToString();
            // The next-tier icon name is the tier number plus one, so tier 3 shows sprite "4".
            nextLevelIcon.spriteName = (MathHelper.Instance.GetVipLevel(currVipPoint) + 1).ToString();

            GetCurrVipPoint(currVipPoint);

            // For example, with tiers at 100 and 300 points and 180 points held, this shows
            // "80/200". Both sides are measured from the current tier.
            nowExp.text = currtierexp + "/" + nexttierexp;

            // Both operands are cast to float, because dividing the uints directly would give 0
            // for any partial tier.
            progressbar.value = (float)currtierexp/ (float)nexttierexp;
        }
        else {
            nowLevel.spriteName = "8";
            currLevelIcon.spriteName = "8";
            nextLevelIcon.spriteName = "8";
            progressbar.value = 1;
            ProgressObj.SetActive(false);
            MaxLevel.gameObject.SetActive(true);
        }
        SetCurrentVipInfo();
        ResetItemPosition();
        // Tiers 7 and 8 pin the list to its end; lower tiers scroll 0.186 per tier above 1, so
        // tier 4 gives 0.558 and tier 1 gives 0.
        if (MathHelper.Instance.GetVipLevel(currVipPoint) == 7 || MathHelper.Instance.GetVipLevel(currVipPoint) == 8)
        {
            scrollBar.value = 1;
        }
        else scrollBar.value = (MathHelper.Instance.GetVipLevel(currVipPoint) - 1) * 0.186f;
    }

    /// <summary>
    /// Lays rows out top to bottom from StartY, 172 units apart, so with StartY 0 the third row
    /// sits at y = -344. The first row then takes the position of the row indexed by the tier
    /// number, and that row is hidden.
    /// </summary>
    public void ResetItemPosition()
    {
        int start = StartY;
        int index = MathHelper.Instance.GetVipLevel(currVipPoint);
        for (int i = 0, count = viplist.Count; i < count; i++)
        {
            viplist[i].transform.localPosition = new Vector3(viplist[i].transform.localPosition.x, start);
            start -= 172;
        }
        viplist[0].transform.localPosition = new Vector3(viplist[index].transform.localPosition.x, viplist[index].transform.localPosition.y, 0);

        
        NGUITools.SetActive(viplist[index].gameObject, false);
    }

    private void SetCurrentVipInfo()
    {
        // The tier is one-based, so tier 1 reads configure[0].
        int index = MathHelper.Instance.GetVipLevel(currVipPoint) - 1;
        DiamondPurchaseLabel.text = "x" + configure[index].JewelsPurchase.ToString();
        VIPBonusLabel.text = "x" + configure[index].VIPBonus.ToString();
        CoinsPurchaseLabel.text = "x" + configure[index].GoldCoinsPurchase.ToString();
        FreeCoinsLabel.text = "x" + configure[index].FreeGoldCoins.ToString();
        ExpBonusLabel.text = "x" + configure[index].ExpBonus.ToString();
    }

    public void SetVipPoint(uint vipPoints)
    {
        currVipPoint = vipPoints;
    }

    /// <summary>
    /// Each tips handler creates ItemTipsUI at its own anchor and initialises it with a fixed ID. A
    /// handler and its "1" counterpart pass the same ID from different anchors.
    /// </summary>
    public void OnPressDiamondButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", DiamondTrans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(648, mode = ItemTipsMode.ExampleMode);
    }

    public void OnPressVipButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", VipTrans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(649, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressCoinButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", CoinTrans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(650, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressExpButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", ExpTrans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(651, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressFreeCoinsButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", FreeCoinTrans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(652, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressDiamond1ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Diamond1Trans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(648, mode = ItemTipsMode.ExampleMode);
    }

    public void OnPressVip1ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Vip1Trans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(649, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressCoin1ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Coin1Trans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(650, mode = ItemTipsMode.ExampleMode);

    }

    public void OnPressExp1ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Exp1Trans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(651, mode = ItemTipsMode.ExampleMode);
    }

    public void OnPressFreeCoins1ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", FreeCoin1Trans, true);
        ItemTipsUI temp = UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI;
        temp.Init(652, mode = ItemTipsMode.ExampleMode);

    }

    private void InitData()
    {
        if (configure.Count > 0)
        {
            for (int i = 0; i < configure.Count; i++)
            {
                vipItemInfo[i].VipBonus.text = "x "+configure[i].VIPBonus.ToString();
                vipItemInfo[i].ExpBonus.text = "x " + configure[i].ExpBonus.ToString();
                vipItemInfo[i].FreeGoldCoins.text = "x " + configure[i].FreeGoldCoins.ToString();
                vipItemInfo[i].JewelsPurchase.text = "x " + configure[i].JewelsPurchase.ToString();
                vipItemInfo[i].GoldCoinsPurchase.text = "x " + configure[i].GoldCoinsPurchase.ToString();
            }
        }
    }

    public void OnPressRechargeHandler()
    {
        // Calls the diamond handler on the shop instance that was just created.
        UIManager.Instance.CreateUI("ShopUI");
        ((ShopUI)UIManager.Instance.GetUI("ShopUI")).OnPressDiamondHandler();
    }

    /// <summary>
    /// Finds the first tier whose NeedPoint exceeds the points and measures both values from the
    /// tier below it. For example, thresholds 0, 100 and 300 with 250 points give 150 of 200. If no
    /// threshold is higher, both fields keep their previous values; Show only calls this below the
    /// top tier.
    /// </summary>
    public void GetCurrVipPoint(uint vipPoint)
    {
        for (int i = 0; i < configure.Count; i++)
        {
            if (configure[i].NeedPoint > vipPoint)
            {
                currtierexp = vipPoint - (uint)configure[i-1].NeedPoint;
                nexttierexp = (uint)configure[i].NeedPoint - (uint)configure[i-1].NeedPoint;
                return;
            }
        }
    }

	//关闭操作界面
	public void OnPressCloseVipInfo()
	{
        // Restores the top objects before reversing the tweens, the reverse of OnPressOpenVipInfo,
        // which hides them after playing forward.
        ShowVipDes();
        VipTweenPos.PlayReverse(); 
        VIpInfoPos.PlayReverse();
    }

	//打开操作界面
	public void OnPressOpenVipInfo()
	{
        VipTweenPos.PlayForward();
        VIpInfoPos.PlayForward();
        HideVipDes();
    }

    public void HideVipDes()
    {
        for (int i = 0; i < TopObj.Length; i++)
        {
            TopObj[i].gameObject.SetActive(false);
        }
    }

    public void ShowVipDes()
    {
        for (int i = 0; i < TopObj.Length; i++)
        {
            TopObj[i].gameObject.SetActive(true);
        }
    }
}
