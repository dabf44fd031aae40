/*
 * Builds and shows the single-player room picker for the current game type as a horizontal row of
 * contest buttons. Show picks the room list, chooses the highest room the player can afford and
 * has the level for, and creates the buttons once on the first call. It then lays them out with
 * the chosen room centred. Later Shows reuse the buttons and only refresh their room info. Update
 * rescales every button by its on-screen offset each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainSingleMatch3DUI : BaseUI
{
    public List<ContestButtonComponentUI> contestButtonCoponentUI;

    public TweenPosition ShowIn;
    public Transform scrollView;
    public UICenterOnChild CenterOnChild;
    public UIScrollView ScrollView;

    private bool SetEnable = false;
    private bool Inited = false;

    /// <summary>
    /// Room list for the current game type; another game type keeps whatever list was set before.
    /// </summary>
    private List<SingleRoomUIInfoConfigure> configure;

    /// <summary>
    /// Public and true by default, which sends Hide through the 0.1 second delayed slide-out.
    /// </summary>
    public bool visted = true;

    void Awake()
    {
        contestButtonCoponentUI = new List<ContestButtonComponentUI>();
        Inited = false;
    }

    public override void Show()
    {
        if (DataManager.Instance.GameType == GameType.SingleOnline8Ball)
        {
            configure = JsonManager.Instance.singleRoomConfigure8Ball;
        }
        else if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker)
        {
            configure = JsonManager.Instance.singleRoomConfigureSnooker;
        }
        else if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
        {
            configure = JsonManager.Instance.singleRoomConfigure9Ball;
        }
        
        StartCoroutine(WaitForShow());
        
        int index = 0;
        // index ends as the last room after room 0 whose entry fee and level the player meets; it
        // stays 0 when none qualifies, e.g. affordable rooms 1 and 2 of 4 give index 2.
        for (int i = 0; i < configure.Count; i++)
        {
            if(
                i != 0 
                &&
                configure[i].Entryfee <= PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins && configure[i].Level <= PlayerDataManager.Instance.currRoledata.userbase.Level)
            {
                index = i;
            }

            if(!Inited)
            {
                // Buttons are created only on the first Show, keyed by room index, so later calls
                // update the same instances.
                UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", scrollView, i);
                contestButtonCoponentUI.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", i) as ContestButtonComponentUI);
            }
            contestButtonCoponentUI[i].InitRoomInfo(i);
        }
        
        if(!Inited)
        {
            // Spacing is 1485 units, offset so the chosen room sits at x = 0; with index 2, room 0
            // is at -2970 and room 3 at 1485.
            float a = 1485;
            for (int i = 0; i < configure.Count; i++)
            {
                contestButtonCoponentUI[i].transform.localPosition = new Vector3(a * (i - index), 0, 0);
            }

            CenterOnChild.CenterOn(contestButtonCoponentUI[index].transform); //默认使界面显示最后收费的类型
        }

        SetEnable = false;
        Inited = true;
    }
    
    /// <summary>
    /// Waits until Show has set Inited, then one more end of frame so the layout is in place,
    /// before sliding in over 0.4 seconds.
    /// </summary>
    private IEnumerator WaitForShow()
    {
        while (Inited == false)
        {
            yield return null;
        }

        yield return new WaitForEndOfFrame();
        ShowIn.duration = 0.4f;

        ShowIn.PlayForward();
    }

    private IEnumerator WaitForHide()
    {
        yield return new WaitForSeconds(0.1f);
        ShowIn.duration = 0.4f;
        ShowIn.PlayReverse();
    }

    public void ShowInFinished()
    {
        // Shows one interstitial ad after returning from a battle, only when logged in offline,
        // then clears the flag.
        if (DataManager.Instance.BackFromBattleAndNotShowAds && DataManager.Instance.LoginState == LoginType.Offline)
        {
            InterstitialAdsManager.Inastance.Show();
            DataManager.Instance.BackFromBattleAndNotShowAds = false;
        }
    }


    public override void Hide()
    {
        if(visted == true)
        {
            StartCoroutine(WaitForHide());
        }
        else
        {
            // The non-visited path slides out immediately and faster, in 0.2 seconds.
            ShowIn.duration = 0.2f;
            ShowIn.PlayReverse();
        }
    }

    private void Update()
    {
        for (int i = 0; i < contestButtonCoponentUI.Count; i++)
        {
            // Passes each button's x relative to the scroll view's current offset, so scaling
            // follows the drag.
            contestButtonCoponentUI[i].SetScale(scrollView.localPosition.x + contestButtonCoponentUI[i].transform.localPosition.x);
        }
    }

    /// <summary>
    /// Destroys the pooled buttons by the same indexes they were created under.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < contestButtonCoponentUI.Count; i++)
        {
            UIManager.Instance.DestroyComponentUI("ContestButtonComponentUI", i);
        }
    }
}
