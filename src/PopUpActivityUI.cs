/*
 * Shows the activity pop-up: a scrolling list of activity entries on one side and a detail panel
 * for the chosen activity. Show resizes the list panel to the background, hides all detail panels
 * and builds one ActivityComponentUI per visible activity in ActivitiesList order, stacking them
 * top to bottom. CreateActivityItem is the entry point when an activity is picked (also used by
 * PopUpAdsUI). It highlights that entry and turns on exactly one detail panel and background by
 * activity type. RefreshData rebuilds the current panel and updates that entry's badge count
 * through IsShowRedIcon. The coin and cash labels and shop shortcuts are also here.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpActivityUI : PopUpMenuBaseUI
{
    /// <summary>
    /// Static flag read by PopUpAdsUI, which waits for it before opening an ad that points at this
    /// UI.
    /// </summary>
    public static bool IsLoad = false;

    //滚动容器
    public UIScrollView ScrollView;

    //金币文本
    public UILabel CoinsLabel;

    //钻石文本
    public UILabel CashLabel;

    public Transform ListTrans;
    private int activityId = -1;

    public Transform itemParent;

    /// <summary>
    /// Top y of the first list entry; ResetPosition stacks the entries downward from here.
    /// </summary>
    private int StartY;
    //item列表
    public List<ActivityComponentUI> ListScript;
    //金币动画
    public Animator CoinsAddAni;
    //钻石动画
    public Animator CashAddAni;
    //签到
    public ActivitySignUI SignInUIObj;
    //新礼包
    public ActivityGiftUI GiftUIObj;
    //礼包和武器活动
    public ActivityBoxAndCues BoxAndCuesUIObj;
    //永久积分
    public ActivityAccumulate AccumulateObj;

    //总背景图
    public UITexture Bg;
    //签到
    public GameObject SignBG;
    //新礼包
    public GameObject GiftBG;
    //礼包和武器
    public GameObject BoxBG;
    //等级积分
    public GameObject LevelBG;
    //VIP积分
    public GameObject VipBG;
    //余额积分
    public GameObject CashBG;
	//中间计时
	public GameObject AccumulateTimerLabel;
    public UIPanel ListCommenu;

    private ActivityBase activityBase;

    /// <summary>
    /// Badge count written by IsShowRedIcon and read right after it in RefreshData.
    /// </summary>
    private int num;


    void Awake()
    {
        UIName = "PopUpActivityUI";

        StartY = 0;
        ListScript = new List<ActivityComponentUI>();

        Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, 
                PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
    }

    public override void Show()
    {
        // Grows the list panel by however much the scaled background exceeds 510. Example:
        // Bg.height 1000 at ratio 1 gives height 490, a panel 970 tall, moved down 245 so it grows
        // below its top.
        float height = Bg.height * UIManager.screenRationToNormal - 510;
        ListCommenu.SetRect(0, 0, ListCommenu.GetViewSize().x*UIManager.screenRationToNormal, 480+height);
        ListCommenu.transform.localPosition = new Vector3(ListCommenu.transform.localPosition.x, ListCommenu.transform.localPosition.y - height / 2, 0);

        // Starts with every detail panel hidden; one appears only when CreateActivityItem picks an
        // activity.
        HideUIAndBGShow();

        CreateComponentUI();

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }
	
	/// <summary>
	/// Turns off all four detail panels, all six backgrounds and the timer label, so the caller can
	/// turn on just one set.
	/// </summary>
	void HideUIAndBGShow()
	{	
		NGUITools.SetActive(SignInUIObj.gameObject, false);
		NGUITools.SetActive(GiftUIObj.gameObject, false);
		NGUITools.SetActive(BoxAndCuesUIObj.gameObject, false);
		NGUITools.SetActive(AccumulateObj.gameObject, false);
		
		NGUITools.SetActive(SignBG, false);
		NGUITools.SetActive(GiftBG, false);
		NGUITools.SetActive(BoxBG, false);
		NGUITools.SetActive(LevelBG, false);
		NGUITools.SetActive(VipBG, false);
		NGUITools.SetActive(CashBG, false);
	    NGUITools.SetActive(AccumulateTimerLabel, false);
	}

    private void CreateComponentUI()
    {
        if (ActivityManager.Instance.map.Count > 0)
        {
            // Walks ActivitiesList for display order. An id missing from map is skipped.
            for(int i = 0; i < ActivityManager.Instance.ActivitiesList.list.Count; i ++)
            {
                // Activities of non-zero type get an entry only while the server time lies inside
                // their start and close times.
                if(ActivityManager.Instance.map.ContainsKey(ActivityManager.Instance.ActivitiesList.list[i])
					&& ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]].type != 0)
                {
					LTActivityBase Base = ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]] as LTActivityBase;

					// The list index i is the component key, and GetComponentUI must use the same
					// key to fetch what was just made.
					if(CheckIsReceive(Base.startTime, Base.closeTime))
					{
						UIManager.Instance.CreateComponentUI("ActivityComponentUI", ListTrans, i);
						ListScript.Add(UIManager.Instance.GetComponentUI("ActivityComponentUI", i) as ActivityComponentUI);
						
						ListScript[ListScript.Count - 1].transform.localScale *= UIManager.screenRationToNormal;
						ListScript[ListScript.Count - 1].InitData(ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]]);
					}
                }
                else if(ActivityManager.Instance.map.ContainsKey(ActivityManager.Instance.ActivitiesList.list[i]))
                {
                    // Type 0 is the sign-in activity, which has no time window; it is listed only
                    // if the seven-day reward list has entries.
                    if (DataManager.Instance.ActivitySevenSign.List.Count > 0)
                    {
                        UIManager.Instance.CreateComponentUI("ActivityComponentUI", ListTrans, i);
                        ListScript.Add(UIManager.Instance.GetComponentUI("ActivityComponentUI", i) as ActivityComponentUI);
						
						ListScript[ListScript.Count - 1].transform.localScale *= UIManager.screenRationToNormal;
						// This branch runs only for ids present in map, so the map lookup
						// here finds the event.
						ListScript[ListScript.Count - 1].InitData(ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]]);
                    }
                }
                
                // Runs on every pass, so positions and scroll are recalculated after each possible
                // addition.
                ResetPosition();

                ScrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Compares each entry's id with the activity id passed in. The match gets the normal look and
    /// all others get the mask look.
    /// </summary>
    public void SetButtonShow(int index)
    {
        for(int i = 0; i < ListScript.Count; i ++)
        {
            if (ListScript[i].id == index)
            {
                ListScript[i].SetDefalutUI();
            }
            else
            {
                ListScript[i].SetMaskUI();
            }
        }
    }
	
    /// <summary>
    /// Stores the id for RefreshData, then picks the panel by type. Type 0 is sign-in, 1 is gift, 2
    /// and 3 share the box and cue panel, 4 and 5 are accumulate panels. The id must be in map, or
    /// the lookup throws.
    /// </summary>
    public void CreateActivityItem(int id)
    {
		activityId = id;
		
        SetButtonShow(id);

        activityBase = ActivityManager.Instance.map[id];
        // Each branch calls HideUIAndBGShow first, so switching activities never leaves the
        // previous panel showing.
        if(activityBase.type == 0)
        {
            HideUIAndBGShow();
            NGUITools.SetActive(SignInUIObj.gameObject, true);
            NGUITools.SetActive(SignBG, true);
            SignInUIObj.Init(activityId);
        }
        else if(activityBase.type == 1)
        {
            HideUIAndBGShow();
            NGUITools.SetActive(GiftUIObj.gameObject, true);
            NGUITools.SetActive(GiftBG, true);
            GiftUIObj.Init(activityBase);
        }
        else if(activityBase.type == 2 || activityBase.type == 3)
        {
            HideUIAndBGShow();
            NGUITools.SetActive(BoxAndCuesUIObj.gameObject, true);
            NGUITools.SetActive(BoxBG, true);
            BoxAndCuesUIObj.Init(activityBase);
        }
        else if(activityBase.type == 4)
        {
            HideUIAndBGShow();
            NGUITools.SetActive(AccumulateObj.gameObject, true);
            LTAchieveCondition1 Condition = activityBase as LTAchieveCondition1;
            // Background by condition type: 0 and 1 use the cash background, 3 the VIP one, 2 the
            // level one. Other values show no background.
            if(Condition.ConditionType == 1 || Condition.ConditionType == 0)
            {
                NGUITools.SetActive(CashBG, true);
            }
            else if(Condition.ConditionType == 3)
            {
                NGUITools.SetActive(VipBG, true);
            }
            else if(Condition.ConditionType == 2)
            {
                NGUITools.SetActive(LevelBG, true);
            }
            AccumulateObj.Init(activityBase, id);
			
            NGUITools.SetActive(AccumulateTimerLabel, true);
        }
        else if(activityBase.type == 5)
        {
            HideUIAndBGShow();
            NGUITools.SetActive(AccumulateObj.gameObject, true);
            LTAchieveCondition2 Condition = activityBase as LTAchieveCondition2;
            if (Condition.ConditionType == 1 || Condition.ConditionType == 0)
            {
                NGUITools.SetActive(CashBG, true);
            }
            else if (Condition.ConditionType == 3)
            {
                NGUITools.SetActive(VipBG, true);
            }
            else if (Condition.ConditionType == 2)
            {
                NGUITools.SetActive(LevelBG, true);
            }
            AccumulateObj.Init(activityBase, id);
			
            NGUITools.SetActive(AccumulateTimerLabel, true);
        }
    }

    /// <summary>
    /// Each entry sits below the previous one by its background height. Example: heights 100 and
    /// 120 starting at 0 give y = 0, -100*ratio and -220*ratio.
    /// </summary>
    public void ResetPosition()
    {
        int Position = StartY;

        int listCount = ListScript.Count;
        for (int i = 0; i < listCount; ++i)
        {
			// Only the y uses the screen ratio; x keeps its current value.
			ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, Position * UIManager.screenRationToNormal);
            Position -= ListScript[i].BackGroundSpr.height;
        }
    }

	public bool CheckIsReceive(System.DateTime startTime, System.DateTime endTime)
	{
		// Both bounds are strict, so a server time exactly at start or close counts as outside.
		if(TimeManager.Instance.ServerTime > startTime && TimeManager.Instance.ServerTime < endTime)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
    void OnDestroy()
    {
        base.OnDestroy();

        // Destroys components under keys 0 to Count-1, then the sign-in UI if it is open.
        int listCount = ListScript.Count;
        for (int i = 0; i < listCount; ++i)
        {
            UIManager.Instance.DestroyComponentUI("ActivityComponentUI", i);
        }
		
		if(UIManager.Instance.ContainsUI("ActivitySignUI"))
		{
			UIManager.Instance.DestroyUI("ActivitySignUI");
		}
    }

    /// <summary>
    /// Both values are formatted with MathHelper's thousands formatting before display.
    /// </summary>
    public void Refresh(long coins, int cash)
    {
        CoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(coins);
        CashLabel.text = MathHelper.Instance.Get888Comma888FormatString(cash);
    }

    public void OnPressCoinsHandler()
    {
        UIManager.Instance.CreateUI("ShopUI");
        ((UIManager.Instance.GetUI("ShopUI")) as ShopUI).OnPressGoldHandler();
    }

    public void OnPressCashHandler()
    {
        UIManager.Instance.CreateUI("ShopUI");
        ((UIManager.Instance.GetUI("ShopUI")) as ShopUI).OnPressDiamondHandler();
    }

	/// <summary>
	/// Re-runs CreateActivityItem for the stored id, then updates the badge only on the matching
	/// list entry. With no pending reward the red icon is hidden; otherwise its label shows num.
	/// </summary>
	public void RefreshData()
	{
		CreateActivityItem(activityId);
		
		for(int i = 0; i < ListScript.Count; ++i)
		{
			if(ListScript[i].id == activityId)
			{
				// IsShowRedIcon must run before num is read, because it resets and counts num.
				if(IsShowRedIcon(activityId))
				{
					ListScript[i].RedLabel.text = num.ToString();
				}
				else
				{
					ListScript[i].RedIcon.gameObject.SetActive(false);
				}
			}	
		}
	}

    private bool IsShowRedIcon(int id)
    {
        // Count of pending rewards: for sign-in this is 0 or 1; for types 4 and 5 it is each
        // reward index not yet claimed whose ConditionValue the progress Count has reached. Other
        // types give false and 0.
        num = 0;

        bool isShow = false;

        activityBase = ActivityManager.Instance.map[id];
        if (activityBase.type == 0)
        {
            isShow = ActivitySignUI.IsShowRedIcon();
            if(isShow)
            {
                num ++;
            }
        }
        else if (activityBase.type == 4)
        {
            LTAchieveCondition1 Condition = activityBase as LTAchieveCondition1;
            for (int i = 0; i < Condition.assets.Count; ++i)
            {
                // Example: Count 50 with thresholds [10, 50, 100] and reward 0 claimed gives num
                // 1, for index 1.
                if (!ActivityManager.Instance.IsGotReward(i, Condition.Mark) && Condition.Count >= Condition.ConditionValue[i])
                {
                    isShow = true;
                    num++;
                }
            }
        }
        else if (activityBase.type == 5)
        {
            LTAchieveCondition2 Condition = activityBase as LTAchieveCondition2;
            for(int i = 0; i < Condition.assets.Count; ++i)
            {
                if(!ActivityManager.Instance.IsGotReward(i, Condition.Mark) && Condition.Count >= Condition.ConditionValue[i])
                {
                    isShow = true;
                    num ++;
                }
            }
        }
        return isShow;
    }
}
