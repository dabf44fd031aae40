/*
 * Achievement popup with a category menu and a list of achievement rows. Awake prepares the
 * component lists and calls GetAchievementInfo. That call fills the completed count, the total
 * from the achievement configuration and the static CurrVipPoint. It then builds one menu button
 * per configuration entry and shows the rows of the first entry. Menu buttons call back into
 * CreateItemComponents and SetMenuBtnSprite. Rows are pooled and reused by index, hidden rather
 * than destroyed when a category has fewer entries, and all destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// 成就界面
/// </summary>
public class PopUpAchievementUI : PopUpMenuBaseUI {

    /// <summary>
    /// Static, so it can be read without an instance; GetAchievementInfo and GetVipPoint both
    /// rewrite it.
    /// </summary>
    public static int CurrVipPoint;
    public UIScrollView menu_ScrollView;
    public UIScrollView item_grid;
    public Transform item_ListTrans;
    public Transform menu_ListTrans;


    public UILabel CurrNum;
    public UILabel MaxNum;
    /// <summary>
    /// 开始时的y坐标
    /// </summary>
    private int StartY;

    /// <summary>
    /// 用于存放菜单组件
    /// </summary>
    private List<AchievementMenuComponentUI> ListScript;
    /// <summary>
    /// 存放成就组件
    /// </summary>
    private List<AchievementItemComponentUI> ListScriptItem;

    private List<Achievement> NewList = new List<Achievement>();
    private Achievement[] achievement;
    private int progress = 0;
    /// <summary>
    /// 成就分类表
    /// </summary>
    private List<AchievementConfigure> configure;
    private int clickIndex;
    private int vipPoint;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        UIName = "PopUpAchievementUI";
        StartY = 0;
        ListScript = new List<AchievementMenuComponentUI>();
        ListScriptItem = new List<AchievementItemComponentUI>();
        GetAchievementInfo();
    }

    /// <summary>
    /// 获得成就信息
    /// </summary>
    public void GetAchievementInfo()
    {
        CurrVipPoint = 0;
        achievement = DataManager.Instance.Client.Achievements.MyAchievements;
        // Sums only completed achievements other than fledging. Each description's VIP points come
        // back as a string and are parsed to int, so two completed entries with "5" and "10" give
        // CurrVipPoint 15.
        for (int i = 0; i < achievement.Length; i++)
        {
            if (achievement[i].Completed&&achievement[i].Id!="fledging")
            {
                progress++;
                vipPoint += int.Parse(AchievementManager.Instance.GetVIPpoints(achievement[i].Description));
            }
        }
        CurrVipPoint = vipPoint;
        CurrNum.text = progress.ToString();
        MaxNum.text = "/" + GetMaxNUm();
        CreateMenuComponents();
        // Needs at least one configuration entry. Its Type selects the initial rows, matching the
        // first menu button that CreateMenuComponents highlights.
        CreateItemComponents(JsonManager.Instance.achievementConfigure[0].Type);
    }
    private int GetMaxNUm()
    {
        // The total comes from the configuration, not from the achievement array. Each configured
        // entry adds the length of its Array, so arrays of 4 and 6 ids give "/10".
        int maxnum=0;
        for (int i = 0; i < JsonManager.Instance.achievementConfigure.Count; i++)
        {
            for (int j = 0; j < JsonManager.Instance.achievementConfigure[i].Array.Length;j++ )
            {
                maxnum++;
            }
        }
        return maxnum;
    }

    /// <summary>
    /// 总  vip点数
    /// </summary>
    public void OnPressTotalRewardingButtonHandler()
    {
    }

    /// <summary>
    /// 创建菜单组件
    /// </summary>
    private void CreateMenuComponents()
    {
        int count = JsonManager.Instance.achievementConfigure.Count;
        for (int i = 0; i < count; i++)
        {
            // Component keys are the loop index, so button i is created, fetched and later
            // destroyed under key i.
            UIManager.Instance.CreateComponentUI("AchievementMenuComponentUI", menu_ListTrans, i);
            ListScript.Add(UIManager.Instance.GetComponentUI("AchievementMenuComponentUI", i) as AchievementMenuComponentUI);

            ListScript[i].transform.localScale *= UIManager.screenRationToNormal;

            ListScript[i].Init(JsonManager.Instance.achievementConfigure[i].Type, i);
            // All buttons are re-stacked after each addition, and the scroll view is reset.
            ResetMenuPosition();

            menu_ScrollView.ResetPosition();
        }

        // The first button starts highlighted and clickIndex points at it, which SetMenuBtnSprite
        // relies on to un-highlight it later.
        if (ListScript.Count > 0)
        {
            clickIndex = 0;
            ListScript[0].BackGroundSpr.spriteName = "btn1";
        }
    }
    /// <summary>
    /// 创建成就组件
    /// </summary>
    public void CreateItemComponents(int type)
    {

        NewList.Clear();
        int count = 0;
        string[] array = new string[0];
        configure = JsonManager.Instance.achievementConfigure;
        // If several entries share the type, the last one's id array is used. If none does, count
        // stays 0 and every pooled row is hidden.
        for (int i = 0; i < configure.Count;i++ )
        {
            if (configure[i].Type==type)
            {
                count = configure[i].Array.Length;
                array = new string[count];
                array = configure[i].Array;
            }
        }

        for (int i = 0; i < count; i++)
         {
             NewList.Add(DataManager.Instance.Client.Achievements.Get(array[i]));
         }

         
        int a = 0;

        for (int i = 0; i < count; i++)
        {
            // Rows are pooled: a new component is created under key a only when the pool has no
            // row at this position yet; otherwise the existing row is reused.
            if (ListScriptItem.Count == a)
            {
                UIManager.Instance.CreateComponentUI("AchievementItemComponentUI", item_ListTrans, a);
                ListScriptItem.Add(UIManager.Instance.GetComponentUI("AchievementItemComponentUI", a) as AchievementItemComponentUI);
            }
            //改变X轴缩放值和Y轴缩放值
            if (ListScriptItem[i].transform.localScale.x == 1)
            {
                // A scale x of exactly 1 marks a row not yet scaled, so reused rows are not scaled
                // a second time.
                ListScriptItem[i].transform.localScale *= UIManager.screenRationToNormal;
            }

            NGUITools.SetActive(ListScriptItem[a].gameObject, true);

            // Rows receive the list from Sort, incomplete achievements first. a and i advance
            // together, so row i shows sorted entry i.
            ListScriptItem[a++].Init(Sort(NewList)[i]);
            ResetItemPosition();
            item_grid.ResetPosition();
        }

        // Leftover rows from a larger category are deactivated but kept for reuse.
        // ResetItemPosition still places them.
        for (int i = a; i < ListScriptItem.Count; i++)
        {
            NGUITools.SetActive(ListScriptItem[i].gameObject, false);
        }
    }

    /// <summary>
    /// 重置菜单组件的位置
    /// </summary>
    public void ResetMenuPosition()
    {
        int y = StartY;
        int count = ListScript.Count;
        for (int i = 0; i < count; i++)
        {  
            // Buttons are stacked downward from StartY, each one the previous button's height plus
            // 5 below. With 60-high buttons the y values are 0, -65, -130 before scaling by
            // screenRationToNormal.
            ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, y * UIManager.screenRationToNormal);
            y -= ListScript[i].BackGroundSpr.height + 5;
        }
    }
    /// <summary>
    /// 重置成就组件的位置
    /// </summary>
    public void ResetItemPosition()
    {
        int y = StartY;
        int count = ListScriptItem.Count;
        for (int i = 0; i < count; i++)
        {
            ListScriptItem[i].transform.localPosition = new Vector3(ListScriptItem[i].transform.localPosition.x,y*UIManager.screenRationToNormal);
            // Rows step by height minus 2, so neighbours overlap by 2 units: 100-high rows sit at
            // 0, -98, -196 before scaling.
            y -= ListScriptItem[i].BackGroundSpr.height - 2;
        }
    }
    /// <summary>
    /// Destroy
    /// </summary>
    private void OnDestroy()
    {
        base.OnDestroy();
        // Components are destroyed by the same index keys used at creation. Item rows go through
        // DestroyItemComponentUI, which also clears the pool.
        int count = ListScript.Count;
        for (int i = 0; i < count; i++)
        {
            UIManager.Instance.DestroyComponentUI("AchievementMenuComponentUI", i);
        }
        DestroyItemComponentUI();
    }
    /// <summary>
    /// 排序
    /// </summary>
    private List<Achievement> Sort(List<Achievement> achievement)
    {
        // Splits by Completed, then appends the completed ones after the incomplete ones, keeping
        // order within each group. For example, [done A, open B, done C] becomes [B, A, C].
        List<Achievement> New = new List<Achievement>();
        List<Achievement> New1 = new List<Achievement>();
        for (int i = 0; i < achievement.Count; i++)
        {
            if (achievement[i].Completed)
            {
                New.Add(achievement[i]);
            }
            else
            {
                New1.Add(achievement[i]);
            }
        }
        for (int i =0; i <New.Count; i++)
        {
            New1.Add(New[i]);
        }
        return New1;
    }

    private void DestroyItemComponentUI()
    {
        int count = ListScriptItem.Count;
        for (int i = 0; i < count; i++)
        {
            UIManager.Instance.DestroyComponentUI("AchievementItemComponentUI", i);
        }
        ListScriptItem.Clear();
    }
    public void SetMenuBtnSprite(int index)
    {
        // clickIndex must refer to an existing button. The old button is reset to btn2 before the
        // new one gets btn1, so pressing the current button leaves it highlighted.
        ListScript[clickIndex].BackGroundSpr.spriteName = "btn2";
        ListScript[index].BackGroundSpr.spriteName = "btn1";
        clickIndex = index;
    }
    public static void GetVipPoint()
    {
        // Recomputes the static total from every completed achievement. Unlike GetAchievementInfo,
        // it does not exclude the fledging id.
        PopUpAchievementUI.CurrVipPoint = 0;
        Achievement[] achievement = DataManager.Instance.Client.Achievements.MyAchievements;
        for (int i = 0; i < achievement.Length; i++)
        {
            if (achievement[i].Completed)
            {
                PopUpAchievementUI.CurrVipPoint += int.Parse(AchievementManager.Instance.GetVIPpoints(achievement[i].Description));
            }
        }
    }

}
