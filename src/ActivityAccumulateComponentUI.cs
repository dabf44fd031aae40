/*
 * One reward-tier row of the cumulative activity list. The list calls Init with the tier's
 * original index. Init sets the condition badge through SetIconShow and parses the asset string
 * through ActivityManager.GetSingleIcon into item slots. It also stores the gold and diamond
 * amounts with the icon transforms they fly from, and sets the claim button from the claimed flag
 * and progress. ReceiveReward queues those amounts with GoldAndDiamongManager and asks the server
 * to grant the tier, so Init must run first.
 */
using UnityEngine;
using System.Linq;//引入System.Linq命名空间
using PlayerIOClient;
using Holoville.HOTween;

public class ActivityAccumulateComponentUI : BaseUI {
    /// <summary>
    /// id is the condition id sent to the server; index is the tier's position in the condition's
    /// assets list, not its display position.
    /// </summary>
    private int id;
    public int index;

    public UISprite VipLabel;//玩家VIP等级
    public UILabel LevelLabel;//玩家等级标签
    public UILabel CoinsAndCashLabel;//金币+现金标签
    public UIButton RewardBtn;//领取按钮
    public GameObject AlreadyReceivedObj;//已领取物体
    public UILabel RewardLable;//领取按钮标签
    public AccumulateItemUI[] ItemUI;//物品图片
    public UISprite BackGroundSpr;
    public UISprite Mark;
    public UISprite VipIcon;
    public UISprite GoldIcon;
    public UISprite DiamondIcon;

    public UISprite BG;
    public UISprite[] ItemBG;
    public GameObject VipObj;
    public GameObject LevelObj;
    public GameObject CashObj;


    /// <summary>
    /// Reward amounts found in the asset string; they are assigned only when the asset has a type 1
    /// or type 2 entry.
    /// </summary>
    private long Gold;
    private long Diamond;
    private Transform GoldTrans;
    private Transform DiamondTrans;
    private int ActivityId;

    void Start()
    {
        
	}

    public void Init(int activityID, string asset, int value, int des, int id, int index, long currProgress, int mark, int conditionType)
    {
        // The badge is chosen by conditionType and shows value, which is the tier's threshold.
        SetIconShow(conditionType, des, value);

        ActivityId = activityID;
        this.id = id;
        this.index = index;

        #region 设置物品
        int type;//物品类型
        string iconPath;//物品名
        int count = 0;//物品个数

        // Each entry key holds an icon name before its first comma and an item type after its last
        // comma, and the entry value is the amount. The asset must yield no more entries than
        // there are ItemUI slots.
        foreach (var item in ActivityManager.Instance.GetSingleIcon(asset))
        {
            iconPath = item.Key.Substring(0, item.Key.IndexOf(","));
            type = int.Parse(item.Key.Substring(item.Key.LastIndexOf(",") + 1));
            ItemUI[count].Icon.spriteName = iconPath;
            ItemUI[count].Type = type;
            if (type == 1)
            {
                Gold = long.Parse(item.Value);
                GoldTrans = ItemUI[count].Icon.transform;
            }
            else if (type == 2)
            {
                Diamond = long.Parse(item.Value);
                DiamondTrans = ItemUI[count].Icon.transform;
            }
            // For types 8 and 9 the value is an id stored in cueid and the label shows 1. Other
            // types show the amount as xN and clear cueid.
            if (type==8||type==9)
            {
                ItemUI[count].NumLabel.text = "1";
                ItemUI[count].cueid = int.Parse(item.Value);
            }
            else
            {
                ItemUI[count].NumLabel.text = "x" + item.Value;
                ItemUI[count].cueid = 0;
            }

            count++;
        }
       
        #endregion

        // Slots past the number of parsed entries are hidden, so a row reused for a smaller tier
        // shows no stale items.
        SetInfoShow(count);

        //是否领取过该礼物
        if (ActivityManager.Instance.IsGotReward(index, mark))
        {
            RewardBtn.gameObject.SetActive(false);
            AlreadyReceivedObj.SetActive(true);
        }
        else
        {
            RewardBtn.gameObject.SetActive(true);
            AlreadyReceivedObj.SetActive(false);
            // An unclaimed tier can be claimed only once progress reaches the threshold; until
            // then the button stays visible but disabled.
            if (currProgress < value)
            {
                RewardBtn.isEnabled = false;
                RewardLable.text = JsonManager.Instance.languageConfigure[443];
            }
            else
            {
                RewardBtn.isEnabled = true;
                RewardLable.text = JsonManager.Instance.languageConfigure[441];
            }
        }
    }


    private void InitIconShow()
    {
        // Hides all three badges so the caller can show exactly one.
        NGUITools.SetActive(VipObj, false);
        NGUITools.SetActive(LevelObj, false);
        NGUITools.SetActive(CashObj, false);
    }
    /// <summary>
    /// 设置条件Icon显示
    /// </summary>
    /// <param name="conditionType">Icon类型</param>
    /// <param name="des">状态数据</param>
    private void SetIconShow(int conditionType, int des, int value)
    {
        // Each branch sets the row and item backgrounds, hides every badge, then shows one of
        // them. VIP uses value as a sprite name, cash and gold share CashObj with a different coin
        // icon, and any other type is treated as a level.
        if (conditionType == 3)//VIP
        {
            SetBgAndItemBG("ComponentBG2", "ItemBg2");
            InitIconShow();
            VipLabel.spriteName = value.ToString();
            NGUITools.SetActive(VipObj, true);
        }
        else if (conditionType == 1)//Cash
        {
            SetBgAndItemBG("ComponentBG1", "ItemBg1");
            InitIconShow();
            NGUITools.SetActive(GoldIcon.gameObject, false);
            NGUITools.SetActive(DiamondIcon.gameObject, true);
            CoinsAndCashLabel.text = value.ToString(); ;
            NGUITools.SetActive(CashObj, true);
        }
        else if (conditionType == 0)//金币
        {
            SetBgAndItemBG("ComponentBG1", "ItemBg1");
            InitIconShow();
            NGUITools.SetActive(GoldIcon.gameObject, true);
            NGUITools.SetActive(DiamondIcon.gameObject, false);
            CoinsAndCashLabel.text = value.ToString();
            NGUITools.SetActive(CashObj, true);
        }
        else //等级
        {
            SetBgAndItemBG("ComponentBG3", "ItemBg3");
            InitIconShow();
            LevelLabel.text = value.ToString();
            NGUITools.SetActive(this.LevelObj, true);
        }
    }

    /// <summary>
    /// 设置领取数据
    /// </summary>
    private void SetInfoShow(int num)
    {
        for (int i = 0; i < num; i++)
        {
            NGUITools.SetActive(ItemUI[i].gameObject, true);
        }
        for (int i = num; i < ItemUI.Length; i++)
        {
            NGUITools.SetActive(ItemUI[i].gameObject, false);
        }
    }

    /// <summary>
    /// 领取按钮响应事件
    /// </summary>
    public void ReceiveReward()
    {
        // Two separate entries are queued, one with only gold and one with only diamonds, each
        // flying from its own icon transform; a reward type the tier lacks queues an amount of 0.
        GoldAndDiamondData goldData = new GoldAndDiamondData("PopUpActivityUI", this.Gold, 0, GoldTrans, true, this.ActivityId);
        GoldAndDiamongManager.Instance.Add(goldData);

        GoldAndDiamondData diamondData = new GoldAndDiamondData("PopUpActivityUI", 0, this.Diamond, DiamondTrans, true, this.ActivityId);
        GoldAndDiamongManager.Instance.Add(diamondData);

        // The claim is sent with the condition id and the original tier index.
        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetConditionActivityReward(id, index);
    }

    private void SetBgAndItemBG(string BgName,string itemBGName)
    {
        this.BG.spriteName = BgName;
        // Every item slot background gets the same sprite.
        for (int i = 0; i < this.ItemBG.Length; i++)
        {
            this.ItemBG[i].spriteName = itemBGName;
        }
    }
}
