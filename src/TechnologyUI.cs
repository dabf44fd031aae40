/*
 * Builds the talent screen. On Show it creates one TechnologyComponentUI per technology
 * configuration entry, stacks the rows vertically in the scroll view and refreshes each with its
 * list position as the slot index. Refresh also shows the player's unspent points. Rows are
 * registered in UIManager by that same index and destroyed by it in OnDestroy. RefreshCues lets a
 * cue unlock reopen the cue pop-up of the matching row.
 */
using System.Collections.Generic;
using UnityEngine;

public class TechnologyUI : PopUpMenuBaseUI 
{
    //加点总量
    public UILabel lastPoint;

    public Transform TalentIconTrans;

    public UILabel[] Stages;

    public Transform ListTrans;

    public UIScrollView Scrollview;

    /// <summary>
    /// Rows in configuration order; a row's list position is both the slot index it is refreshed
    /// with and its UIManager component key.
    /// </summary>
    private List<TechnologyComponentUI> ListScript;

    //应该从哪开始   左上角  最大值
    private int StartY;

	void Awake () {
        UIName = "TechnologyUI";
        ListScript = new List<TechnologyComponentUI>();
        StartY = 0;
        // Stage labels read 6, then 5 × (i + 1): 10, 15 and 20, the level bands used by
        // TechnologyComponentUI.SetIconShow.
        for (int i = 0; i < Stages.Length; i++ )
        {
            if (i==0)
            {
                Stages[i].text = JsonManager.Instance.languageConfigure[510] + " 6";
            }
            else
            {
                Stages[i].text = JsonManager.Instance.languageConfigure[510] + " " + (5 * (i + 1));
            }
        }
	}

    public override void Show()
    {
        base.Show();
        CreateComponents();
    }

    public void Refresh()
    {
        lastPoint.text = (PlayerDataManager.Instance.currRoledata.playerTechAssets.Last).ToString();

        for (int i = 0; i < ListScript.Count; i++)
        {
            ListScript[i].RefreshTechnologyData(i);
        }
    }

    //修改等级不影响下加点面板数据
    public void Refresh2()
    {
        for (int i = 0; i < ListScript.Count; i++)
        {
            ListScript[i].Refreh2();           
        }
    }
    //初始化界面
    private void CreateComponents()
    {
        //取决与JSON
        for (int i = 0; i < JsonManager.Instance.technologyConfigure.Count; i++)
        {
            // Each row is keyed by i so GetComponentUI and DestroyComponentUI find it; positions
            // are recomputed after every add so the list stays stacked as it grows.
            UIManager.Instance.CreateComponentUI("TechnologyComponentUI", ListTrans,i);
            ListScript.Add(UIManager.Instance.GetComponentUI("TechnologyComponentUI", i) as TechnologyComponentUI);
            ListScript[i].transform.localScale *= UIManager.screenRationToNormal;
            ResetPosition();
            Scrollview.ResetPosition();
        }
        // Data is filled in only after every row exists, since Refresh walks the whole list.
        Refresh();
    }


    public void ResetPosition()
    {
        // Stacks rows downward from StartY, each one background height plus 10 units below the
        // last, in unscaled units that are scaled at placement. With StartY 0 and heights of 200,
        // rows land at 0, -210 and -420 times the screen ratio.
        int tempY = StartY;
        int numY = ListScript.Count;
        for (int i = 0; i < numY; i++)
        {
            ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, tempY * UIManager.screenRationToNormal);
            tempY -= (ListScript[i].BackGroundSpr.height + 10); //负值
        }
    }

    #region 按钮注册

    //第一阶段解锁
    public void OnPressStage6ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Stages[0].transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(621, ItemTipsMode.UP);
    }

    //第二阶段解锁
    public void OnPressStage10ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Stages[1].transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(622, ItemTipsMode.UP);
    }

    //第三阶段解锁
    public void OnPressStage15ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Stages[2].transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(623, ItemTipsMode.UP);
    }

    //第四阶段解锁
    public void OnPressStage20ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Stages[3].transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(624, ItemTipsMode.UP);
    }

    //添加点按钮信息
    public void OnPressTechPointsButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", TalentIconTrans, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(626, ItemTipsMode.DOWN);
    }
    #endregion

    private void OnDestroy()
    {
        base.OnDestroy();
        // Keys 0 to Count-1 match those used in CreateComponents.
        for (int i = 0; i < ListScript.Count; i++)
        {
            UIManager.Instance.DestroyComponentUI("TechnologyComponentUI", i);
        }
    }

    //球杆解锁 刷新
    public void RefreshCues(int cueid)
    {
        // A row reopens its cue pop-up only if its Cueid matches and the player's cue list already
        // holds that id.
        for (int i = 0; i < ListScript.Count; i++)
        {
            if (ListScript[i].Cueid == cueid)
            {
                if (CheckIsExist(cueid))
                {
                    ListScript[i].OnPressCue2ButtonHandler(cueid);
                }
            }
        }
 
    }
    
    //球杆是否存在
    private bool CheckIsExist(int cueid)
    {
        // Linear scan of the player's cues by Id; returns false for an empty list.
        for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
        {
            if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid)
            {
                return true;
            }
        }
        return false;
    }

}
