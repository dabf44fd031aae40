/*
 * Builds the horizontal main-menu strip of Main2DComponentUI tiles. Each Show destroys the
 * previous tiles and reorders JsonManager's menu list so unlocked entries come first. It skips
 * Channel 1 entries for Facebook-linked players and the "FBAD" entry while no native ad is loaded.
 * It then creates and configures a tile for each remaining entry and lays them out left to right.
 * The first Show delays the slide-in by 0.4 s; later ones play it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 2D 主菜单
/// </summary>
public class MainCenter2DUI : BaseUI 
{
    
    public Transform ListTrans;
    public UIScrollView Scrollview;
    public List<Main2DComponentUI> ListScript;
    public TweenPosition centerUI;
    List<Main2DMenuConfigure> configure1 = new List<Main2DMenuConfigure>();
    List<Main2DMenuConfigure> configure2 = new List<Main2DMenuConfigure>();
    int StartX = 0;
    /// <summary>
    /// Index of the 400-wide ad tile from the last layout pass; -1 until one is seen.
    /// </summary>
    int offsetIndex = -1;
    /// <summary>
    /// Set after the first delayed slide-in, so later Shows skip the delay.
    /// </summary>
    bool visted = false;
    IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(0.4f);
		centerUI.PlayForward();
        visted = true;
    }
    void Awake()
    {
        // The clip region is centred at half the logical width, spans the full width and is 600
        // units tall.
        ListTrans.GetComponent<UIPanel>().baseClipRegion = new Vector4(UIManager.Instance.logicWidth / 2, 2, UIManager.Instance.logicWidth, 600);   
        StartX = 0;
        ListScript = new List<Main2DComponentUI>();
    }
   
    #region BaseUI
    public override void Show()
    {
        CreateComponents();
        if (!visted )
        {
            StartCoroutine(WaitForShow());
        }
        else
        {
			centerUI.PlayForward();
        }
    }
    public override void Hide()
    {
		centerUI.PlayReverse();
    }
    #endregion

    #region 菜单

    /// <summary>
    /// 创建子菜单
    /// </summary>
    void CreateComponents()
    {
        // index counts the tiles actually created, while i is the config position used as each
        // tile's id; skipped entries make the two differ.
        int index = 0;
        for (int i = 0; i < ListScript.Count; i++)
        {
            // Old tiles are found by the config index stored in each script.
            UIManager.Instance.DestroyComponentUI("Main2DComponentUI", ListScript[i].index);
        }
        ListScript.Clear();
        int ListCount = JsonManager.Instance.main2DMenuConfigure.Count;
        // Runs before the loop because it replaces the list the loop reads by position.
        SetShowSort();
        for (int i = 0; i < ListCount; i++)
        {
            if ((DataManager.Instance.LoginChannel == 1
                || PlayerDataManager.Instance.currRoledata.userbase.Fb)
                && JsonManager.Instance.main2DMenuConfigure[i].Channel == 1)
            {
                continue;
            }
            if(!NativeAdsManager.Instance.IsLoaded(0) && JsonManager.Instance.main2DMenuConfigure[i].UIName.Equals("FBAD"))
            {
                continue;
            }
            UIManager.Instance.CreateComponentUI("Main2DComponentUI", ListTrans, i);
            ListScript.Add(UIManager.Instance.GetComponentUI("Main2DComponentUI", i) as Main2DComponentUI);
            ListScript[index].CreateUI(i);
            index++;
            // Layout and scroll position are reset after each tile is added.
            RestPosition();
            Scrollview.ResetPosition();


        }
        // Lets the ad tile pull its content once all tiles exist.
        RefreshAds();
    }
    public void ShowInFinished()
    {

        // After a battle with an offline login, one interstitial is shown and the flag is cleared,
        // so it shows only once.
        if (DataManager.Instance.BackFromBattleAndNotShowAds && DataManager.Instance.LoginState == LoginType.Offline)
        {
            InterstitialAdsManager.Inastance.Show();
            DataManager.Instance.BackFromBattleAndNotShowAds = false;
        }
        
    }
    public void RefreshAds()
    {
        for (int i = 0; i < ListScript.Count; i++)
        {
            ListScript[i].RefreshAds();
        }
    }

    /// <summary>
    /// Places tiles from StartX, advancing by width + 20 each time. A 400-wide ad tile is shifted
    /// 55 to the right and followed by a 55 gap. Widths 300, 400 and 300 put the tiles at 0, 375
    /// and 775.
    /// </summary>
    public void RestPosition()
    {
        int Count = ListScript.Count;
        int WidghtX = StartX;
        for (int i = 0; i < Count; i++)
        {
            if(ListScript[i].BackGroundSpr.width == 400)
            {
                ListScript[i].transform.localPosition = new Vector3(WidghtX + 55
                    , ListScript[i].transform.localPosition.y);
                offsetIndex = i;
            }
            else
            {
                ListScript[i].transform.localPosition = new Vector3(WidghtX
                    , ListScript[i].transform.localPosition.y);
            }
            if(i == offsetIndex)
            {
                WidghtX += ListScript[i].BackGroundSpr.width + 55;
            }
            else
            {
                WidghtX += ListScript[i].BackGroundSpr.width + 20;
            }
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < ListScript.Count; i++)
        {
            UIManager.Instance.DestroyComponentUI("Main2DComponentUI", ListScript[i].index);
        }
    }
    #endregion

    /// <summary>
    /// Stable split: unlocked entries come first and locked ones after, each group keeping its
    /// original order. The result replaces JsonManager's shared list, so tiles read entries in the
    /// new order.
    /// </summary>
    void SetShowSort()
    { 
        configure1 = new List<Main2DMenuConfigure>();
        configure2 = new List<Main2DMenuConfigure>();
        for(int i = 0; i < JsonManager.Instance.main2DMenuConfigure.Count; i++)
        {
            if (JsonManager.Instance.main2DMenuConfigure[i].Unlock)
            {
                configure1.Add(JsonManager.Instance.main2DMenuConfigure[i]);
            }
            else
            {
                configure2.Add( JsonManager.Instance.main2DMenuConfigure[i]);
            }
        }
        for(int i = 0; i < configure2.Count; i ++)
        {
            configure1.Add(configure2[i]);
        }
        JsonManager.Instance.main2DMenuConfigure = configure1;
    }
}
