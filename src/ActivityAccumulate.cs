/*
 * Shows a cumulative-reward activity panel. Init takes an ActivityBase of type 4 or 5 and orders
 * its reward tiers with LTASort. CreateAchieveConditionComponentUI then fills pooled
 * ActivityAccumulateComponentUI rows in that order and stacks them vertically with ResetPosition.
 * For type 5, Init also fills the milestone progress bar through SetGiftProgress. The type, the
 * cast condition object and the ltaIndex order are shared state that Init sets and that Update and
 * the row builder read, so Init must run before the first Update. OnDestroy releases every pooled
 * row and then the panel through UIManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ActivityAccumulate : BaseUI
{
    public UILabel timer;
    public UIScrollView ScrollView;
    public Transform ListTrans;
    public Transform[] myIconAnchor;
    public UIPanel Panel;
    public Transform Node;
    public GameObject VipObj;
    public GameObject LevelObj;
    public GameObject CashObj;

    public AccumulateGift[] accumulateGift;
    public UILabel[] CashLabel;
    public UISprite ProgressBg;
    public UIProgressBar ProgressBar;

    private int StartY;

    /// <summary>
    /// Pool of row components that only grows; rows past the current count are hidden rather than
    /// destroyed.
    /// </summary>
    private List<ActivityAccumulateComponentUI> ListScript;
    private LTAchieveCondition1 achieveCondition1;
    private LTAchieveCondition2 achieveCondition2;
    private ActivityBase activityBase;

    
    /// <summary>
    /// First threshold above the current Count for type 5; if every threshold is already reached it
    /// keeps its previous value.
    /// </summary>
    private int NextProgressValue;
    private int ActivitId;
    private int count;

    /// <summary>
    /// Display order of the reward tiers, as indices into the condition's assets and ConditionValue
    /// lists; LTASort fills it.
    /// </summary>
    private List<int> ltaIndex = new List<int>();
    void Awake()
    {
        StartY = 0;
        ListScript = new List<ActivityAccumulateComponentUI>();
    }

    public void Init(ActivityBase activityBase,int id)
    {
        ActivitId = id;
        this.activityBase = activityBase;
        // Nothing is built while the manager's activity list is empty.
        if (ActivityManager.Instance.ActivitiesList.list.Count > 0)
        {
            // The type 4 layout uses a 385-high clip panel at the origin and hides the progress
            // bar. The type 5 layout below shrinks the panel to 330 and moves the list down 45 to
            // make room for the bar.
            if (activityBase.type == 4)//留存好礼
            {
                Panel.SetRect(0, 0, ((float)Panel.GetViewSize().x)*UIManager.screenRationToNormal, 385);
                Node.transform.localPosition = new Vector3(0, 0, 0);
                ProgressBar.gameObject.SetActive(false);
                achieveCondition1 = activityBase as LTAchieveCondition1;
                // Sorting must happen before the rows are built, since each row reads its tier
                // through ltaIndex.
                LTASort(achieveCondition1, null);
                count = achieveCondition1.assets.Count;

                timer.text = SetTimeShow(achieveCondition1.closeTime);
            }
            else if (activityBase.type == 5)//充值好礼
            {
                Node.transform.localPosition = new Vector3(0, -45, 0);
                Panel.SetRect(0, 0, ((float)Panel.GetViewSize().x) * UIManager.screenRationToNormal, 330);
                ProgressBar.gameObject.SetActive(true);
                achieveCondition2 = activityBase as LTAchieveCondition2;
                LTASort(null, achieveCondition2);
                count = achieveCondition2.assets.Count;

                // Scans thresholds in list order, so they are taken as ascending; e.g. values 10,
                // 20, 30 with Count 15 give 20.
                for (int i = 0; i < achieveCondition2.ConditionValue.Count; i++)
                {
                    if (achieveCondition2.ConditionValue[i] > achieveCondition2.Count)
                    {
                        NextProgressValue = achieveCondition2.ConditionValue[i];
                        break;
                    }
                }
                timer.text = SetTimeShow(achieveCondition2.closeTime);

                SetGiftProgress(count, achieveCondition2.ConditionValue, achieveCondition2.Count);
            }

            CreateAchieveConditionComponentUI();
        }
    }

    void Update()
    {
        // Refreshes the countdown every frame and needs Init to have set the matching condition
        // object.
        if (activityBase.type == 4)
        {
            timer.text = SetTimeShow(achieveCondition1.closeTime);
        }
        else if (activityBase.type == 5)
        {
            timer.text = SetTimeShow(achieveCondition2.closeTime);
        }
        
    }

    void CreateAchieveConditionComponentUI()
    {
        // index counts the rows filled so far. A row is created through UIManager only when the
        // pool has none at that position, so a second Init reuses existing rows.
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            if (ListScript.Count == index)
            {
                UIManager.Instance.CreateComponentUI("ActivityAccumulateComponentUI", ListTrans, index);
                ListScript.Add(UIManager.Instance.GetComponentUI("ActivityAccumulateComponentUI", index) as ActivityAccumulateComponentUI);
            }
            NGUITools.SetActive(ListScript[index].gameObject, true);
            if (activityBase.type == 4)//留存好礼
            {
                // ltaIndex[i] maps the display position to the tier's original index, which is
                // also what the row later sends when the reward is claimed.
                ListScript[index++].Init(ActivitId, achieveCondition1.assets[ltaIndex[i]], achieveCondition1.ConditionValue[ltaIndex[i]], achieveCondition1.des2, achieveCondition1.id, ltaIndex[i], achieveCondition1.Count, achieveCondition1.Mark, achieveCondition1.ConditionType);
            }
            else//充值好礼
            {
                ListScript[index++].Init(ActivitId, achieveCondition2.assets[ltaIndex[i]], achieveCondition2.ConditionValue[ltaIndex[i]], achieveCondition2.des2, achieveCondition2.id, ltaIndex[i], achieveCondition2.Count, achieveCondition2.Mark, achieveCondition2.ConditionType);
            }
            // Laying the rows out again after each one keeps positions right as rows are added,
            // and the scroll view is reset so it clamps to the new content.
            ResetPosition();
            ScrollView.ResetPosition();
        }

        // Rows left over from a longer earlier list are hidden, not destroyed.
        for (int i = index; i < ListScript.Count; i++)
        {
            NGUITools.SetActive(ListScript[i].gameObject, false);
        }

    }
    //对活动的物品根据是否领取排序，没有领取的放在前面，已经领取的放在后面
    private void LTASort(LTAchieveCondition1 lta1 = null, LTAchieveCondition2 lta2 = null)
    {
        // The result order is: claimable unclaimed tiers, then unclaimed tiers whose threshold
        // Count has not reached, then claimed tiers, each group in ascending index. Example:
        // thresholds 10, 20, 30, Count 25 and tier 0 claimed give 1, 2, 0.
        ltaIndex.Clear();
        List<int> tempReceivedList = new List<int>();
        List<int> tempUsableList = new List<int>();
        // Only one of the two arguments is expected; when lta1 is null, lta2 is used.
        if (lta1 != null)
        {
            for (int i = 0; i < lta1.assets.Count; i++)
            {
                if (!ActivityManager.Instance.IsGotReward(i, lta1.Mark))//没有领取
                {
                    if (lta1.Count >= lta1.ConditionValue[i])//可以领取
                    {
                        ltaIndex.Add(i);
                    }
                    else//不可以领取
                    {
                        tempUsableList.Add(i);
                    }
                }
                else//已领
                {
                    tempReceivedList.Add(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < lta2.assets.Count; i++)
            {
                if (!ActivityManager.Instance.IsGotReward(i, lta2.Mark))//没有领取
                {
                    if (lta2.Count >= lta2.ConditionValue[i])//可以领取
                    {
                        ltaIndex.Add(i);
                    }
                    else//不可以领取
                    {
                        tempUsableList.Add(i);
                    }
                }
                else//已领取的放后面
                {
                    tempReceivedList.Add(i);
                }
            }
        }

        // The Contains checks keep each index only once when the groups are merged.
        for (int j = 0; j < tempReceivedList.Count; j++)
        {
            if (!tempUsableList.Contains(tempReceivedList[j]))
            {
                tempUsableList.Add(tempReceivedList[j]);
            }
        }

        for (int k = 0; k < tempUsableList.Count; k++)
        {
            if (!ltaIndex.Contains(tempUsableList[k]))
            {
                ltaIndex.Add(tempUsableList[k]);
            }
        }
    }

    public void ResetPosition()
    {
        // Stacks every pooled row downward from StartY by its background height, hidden rows
        // included; e.g. heights of 120 place rows at 0, -120, -240. Only y changes and x is kept.
        int Y = StartY;
        int count = ListScript.Count;
        for (int i = 0; i < count; i++)
        {
            ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, Y);
            Y = Y - ListScript[i].BackGroundSpr.height;
        }
    }

    /// <summary>
    /// 设置倒计时
    /// </summary>
    public string SetTimeShow(DateTime endTime)
    {
        // Remaining time is the close time minus TimeManager's server time, and MathHelper does
        // the formatting.
        return MathHelper.Instance.GetTimeString((endTime - TimeManager.Instance.ServerTime));
    }

    void OnDestroy()
    {
        // Pooled rows are registered in UIManager by position, so they are released by index 0 to
        // Count-1 before the panel itself.
        int length = ListScript.Count;
        for (int i = 0; i < length; i++)
        {
            UIManager.Instance.DestroyComponentUI("ActivityAccumulateComponentUI", i);
        }
        UIManager.Instance.DestroyUI("ActivityAccumulate");
    }

    /// <summary>
    /// Each milestone gets an equal 1/count share of the bar. Between two thresholds the bar fills
    /// in proportion to how far currvalue is past the previous threshold. Example: count 3, values
    /// 10, 20, 30 and currvalue 15 give 1/3 * (15 - 10) / (20 - 10) + 1/3 = 0.5.
    /// </summary>
    private void SetGiftProgress(int count, List<int> value, long currvalue)
    {
        // progress is one milestone's share of the bar. The count parameter shadows the field, and
        // value and accumulateGift must hold at least count entries.
        float progress = 1.0f/count;
        for (int i = 0; i < count; i++)
        {
            this.accumulateGift[i].Num.text = value[i].ToString();
        }

        // With no progress, every gift marker from index 0 on is hidden.
        if (currvalue == 0)
        {
            SetaccumulateGiftShow(0);
            ProgressBar.value = 0;
            return;
        }

        // Reaching the last threshold fills the bar and hides only the markers past the threshold
        // list.
        if (currvalue >= value[value.Count - 1])
        {
            this.ProgressBar.value = 1;
            SetaccumulateGiftShow(value.Count);
            return;

        }
        else
        {
            for (int i = 0; i < value.Count; i++)
            {
                if (currvalue == value[0])
                {
                    ProgressBar.value = progress;
                    SetaccumulateGiftShow(1);
                    return;

                }
                else if (currvalue == value[i])
                {
                    // Landing exactly on threshold i fills i+1 shares; with count 3 and values 10,
                    // 20, 30, a value of 20 gives 2/3 and hides markers from index 2.
                    ProgressBar.value = progress*(i+1);
                    SetaccumulateGiftShow(i+1);
                    return;
                }
                else if (currvalue < value[i])
                {
                    // progress is multiplied in first, so the result is a float and the fraction
                    // is not truncated. Before the first threshold the previous value counts as 0,
                    // so 5 of 10 gives 1/3 * 0.5.
                    ProgressBar.value = progress * (currvalue - (i > 0 ? value[i - 1] : 0)) / (value[i] - (i > 0 ? value[i - 1] : 0)) + progress * i;
                    SetaccumulateGiftShow(i);
                    return;
                }
            }
        
        }
    }

    private void SetaccumulateGiftShow(int count)
    {

        // Only hides markers from count on and never re-shows earlier ones, so those keep whatever
        // active state they already had.
        for (int i = count; i < accumulateGift.Length; i++)
        {

            accumulateGift[i].gameObject.SetActive(false);
        }
    }
}
