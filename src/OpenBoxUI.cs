/*
 * Runs the box-opening screen: it shows the player's coins, cash and box count, and steps through
 * a small state machine when a box is opened. Opening spends a box locally, sends the request to
 * the server and enters state 1, which plays the open effect; 1.5 s later, state 2 begins. GotFrag
 * takes the reward, waits for state 2 and then shows the reward popup. If no popup appears within
 * 5 s of entering state 2, the box display is restored. Update keeps the box effect visible only
 * while this menu is on top of the open-menu stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 开箱UI
/// </summary>
public class OpenBoxUI : PopUpMenuBaseUI
{
#region Private Var
    public UILabel CoinsLabel;
    public UILabel CashLabel;
    public UILabel DesLabel;
    public UILabel BoxInfoLabel;

    public TweenAlpha OpenBoxLightTexturesAlphaAnimate;

    /// <summary>
    /// Box models that are shown together when the player has at least one box, and hidden
    /// otherwise.
    /// </summary>
    public GameObject[] ShowBox;

    /// <summary>
    /// 金币增加时候的动画
    /// </summary>
    public Animator CoinsAddAni;
    /// <summary>
    /// the animation which add Cash is playing
    /// </summary>
    public Animator CashAddAni;

    /// <summary>
    /// 显示盒子的粒子
    /// </summary>
    public GameObject ShowBoxEct;

    /// <summary>
    /// 打开盒子时的粒子
    /// </summary>
    public GameObject OpenBoxEct;
    /// <summary>
    /// the box animation which before you open box
    /// </summary>
    public Animator ShowBoxAni;
    /// <summary>
    /// the box animation which the state is you open box
    /// </summary>
    public Animator OpenBoxAni;
    
    /// <summary>
    /// 显示状态下的盒子对象
    /// </summary>
    public GameObject ShowBoxObj;
    /// <summary>
    /// 打开状态下的盒子对象
    /// </summary>
    public GameObject OpenBoxObj;
    /// <summary>
    /// 购买盒子按钮
    /// </summary>
    public GameObject BuyBoxObj;
    /// <summary>
    /// 领取盒子按钮
    /// </summary>
    public UIButton ClickBoxObj;

    /// <summary>
    /// 上次时间
    /// </summary>
    private float LastPlayTime;

    private float AnimateDeltaTime = 0.1f;

    /// <summary>
    /// 状态 0: the box animation which click box  1: OpenBoxEct state 2: wait for backend data
    /// </summary>
    private int State;

    /// <summary>
    /// 数量
    /// </summary>
    private int count;
#endregion

#region Private Func

    /// <summary>
    /// 开始
    /// </summary>
    public void Awake()
    {
        // Fills the coin and cash labels from the current role's assets before the panel is first
        // shown.
        Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
    }

    /// <summary>
    /// 展示
    /// </summary>
    public override void Show()
    {
        DesLabel.text = JsonManager.Instance.languageConfigure[542];
        // The box count is formatted into a localized template.
        BoxInfoLabel.text = string.Format(JsonManager.Instance.languageConfigure[810], PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box);

        SetBoxUIShow();
        // With boxes, the claim button shows; with none, the buy button replaces it.
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box > 0)
        {
            NGUITools.SetActive(BuyBoxObj, false);
            NGUITools.SetActive(ClickBoxObj.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(BuyBoxObj, true);
            NGUITools.SetActive(ClickBoxObj.gameObject, false);
        }

        // Update compares the top of OpenedMenuStack with UIName, so the name is assigned before
        // base.Show runs.
        UIName = "OpenBoxUI";
        base.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void hide1()
    {
        // Besides the slide-out, turns the ranking list's effect back on; Update keeps that effect
        // off while this panel exists.
        HideOut.PlayForward();
        if (UIManager.Instance.ContainsUI("PopUpRankingListUI") && NGUITools.GetActive((UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI).effet) == false)
        {
            NGUITools.SetActive((UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI).effet, true);
        }
    }

    private void Update()
    {
        // Runs every frame, so the ranking list's effect stays off for as long as this panel is
        // alive.
        if (UIManager.Instance.ContainsUI("PopUpRankingListUI") && NGUITools.GetActive((UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI).effet))
        {
            NGUITools.SetActive((UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI).effet, false);
        }

        if (PopUpMenuBaseUI.OpenedMenuStack.Count == 0)
        {
            return;
        }

        // The box effect shows only while this menu is topmost. Another menu opened over it
        // switches the effect off.
        if (PopUpMenuBaseUI.OpenedMenuStack.Peek().Equals(UIName))
        {
            if (!NGUITools.GetActive(ShowBoxEct))
            {
                NGUITools.SetActive(ShowBoxEct, true);     
            }               
        }        
        else
        {
            if (NGUITools.GetActive(ShowBoxEct))
            {
                NGUITools.SetActive(ShowBoxEct, false);
            }              
        }
    }

    /// <summary>
    /// when you open box , you get a cue or coins or frag .this function let you have the box and a label which show you what you get
    /// </summary>
    /// <param name="cueID">the cue's id </param>
    /// <param name="coins">the coins you get</param>
    /// <param name="fragid">the frag's id</param>
    public void GotFrag(int cueID, int coins, int fragid)
    {
        // A pending 5-second fallback is cancelled so it cannot reset the box display under the
        // reward popup.
        if (waitLoadingData != null)
        {
            StopCoroutine(waitLoadingData);
            waitLoadingData = null;
        }
        StartCoroutine(WaitForState2(cueID, coins, fragid));
    }

    IEnumerator WaitForState2(int cueID, int coins, int fragid)
    {
        // Polls once per frame. If the reward arrives during the 1.5 s open animation, the popup
        // waits until state 2.
        while (State != 2)
        {
            yield return null;
        }
        UIManager.Instance.CreateUI("PopUpGotFragUI");
        (UIManager.Instance.GetUI("PopUpGotFragUI") as PopUpGotFragUI).Init(cueID, coins, fragid,true);
        OpenBoxObj.SetActive(true);
    }

    /// <summary>
    /// 开箱动画完成
    /// </summary>
    public void OpenBoxLightTexturesAlphaAnimateFinished()
    {
        // The end of the alpha animation returns the state machine to state 0.
        ChangeState(0);
    }

    /// <summary>
    /// 点击打开动画之后，加载结束动画的时候转换到当前状态之前使用的是DOTWEEN 会造成对象无法隐藏 因此使用协程进行处理
    /// </summary>
    Coroutine waitLoadingData;

    /// <summary>
    /// 改变状态
    /// </summary>
    private void ChangeState(int state)
    {
        count = 0;
        LastPlayTime = Time.time;

        State = state;

        if (State == 0)
        {
            
        }
        else if (State == 1)
        {
            // State 1 clears every box visual before playing the open effect and its sound.
            SetDefalutShow();

            OpenBoxEct.SetActive(true);
            OpenBoxAni.enabled = true;

            OpenBoxObj.SetActive(true);
            AudioManager.Instance.PlaySound(17);

            StartCoroutine(WaitOpenEctPlayFinish());
        }
        else if (State == 2)
        {
            // Any older fallback is stopped first, so only one 5-second timer runs at a time.
            if (waitLoadingData != null)
            {
                StopCoroutine(waitLoadingData);
            }
            waitLoadingData = StartCoroutine(WaitLoadingData());
        }
        else
        {
            
        }
    }

    IEnumerator WaitOpenEctPlayFinish()
    {
        yield return new WaitForSeconds(1.5f);
        ChangeState(2); 
    }

    IEnumerator WaitLoadingData()
    {
        yield return new WaitForSeconds(5.0f);
        // Restores the box display only if no reward popup has opened and the state is still 2.
        // For example, a reward that arrived in state 1 already has its popup up by now, so
        // nothing changes.
        if (!UIManager.Instance.ContainsUI("PopUpGotFragUI") && State == 2)
        {
            SetBoxUIShow();
            waitLoadingData = null;
        }
    }

    /// <summary>
    /// 开箱
    /// </summary>
    public void OnPressOpenBoxHandler()
    {
        NGUITools.SetActive(BuyBoxObj, false);
        NGUITools.SetActive(ClickBoxObj.gameObject, true);

        // Disabled so that further presses are ignored until SetBoxUIShow turns the button back
        // on.
        ClickBoxObj.isEnabled = false;

        // With no boxes, nothing is spent. The warning's confirm action opens the shop's box tab
        // and closes the warning.
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box <= 0)
        {
            Action ac = delegate
            {
                UIManager.Instance.CreateUI("ShopUI");
                (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressBoxHanlder();
                UIManager.Instance.Hide("WarnningUI");
            };

            WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490], JsonManager.Instance.languageConfigure[491], ac, null));
            return;
        }
        else
        {
            // The box is taken off the local count before the server request, so the label below
            // already shows the new count.
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box--;
            //发送开箱信息
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.OpenBox();

            BoxInfoLabel.text = string.Format(JsonManager.Instance.languageConfigure[810], PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box);

            ChangeState(1);
        }
    }

    /// <summary>
    /// 前往商店
    /// </summary>
    public void OnPressGotoShopHandler()
    {
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressBoxHanlder();
        // When both panels share a depth, the shop is raised one level so NGUI draws it above this
        // panel.
        if ((UIManager.Instance.GetUI("ShopUI") as ShopUI).GetComponent<UIPanel>().depth == this.GetComponent<UIPanel>().depth)
        {
            (UIManager.Instance.GetUI("ShopUI") as ShopUI).GetComponent<UIPanel>().depth = this.GetComponent<UIPanel>().depth + 1;
        }
    }

	/// <summary>
	/// 查看金币
	/// </summary>
	public void OnPressCoinsHandler()
	{
		UIManager.Instance.CreateUI("ShopUI");
		(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
	}

	/// <summary>
	/// 查看钻石
	/// </summary>
	public void OnPressCashHandler()
	{
		UIManager.Instance.CreateUI("ShopUI");
		(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
	}

	/// <summary>
	/// 再来一箱
	/// </summary>
	public void OnPressShopHandler()
	{
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressBoxHanlder();
    }

    /// <summary>
    /// 再来一箱
    /// </summary>
    public void OnPressBuyBoxHandler()
    {
        // Fifteen cash is the threshold. With 14, a warning offers the diamond shop; with 15, the
        // purchase is requested and cash drops to 0 locally.
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash < 15)
        {
            Action yes = delegate
            {
                UIManager.Instance.CreateUI("ShopUI");
                (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
                UIManager.Instance.Hide("WarnningUI");
                UIManager.Instance.Hide("ShopCuesUI");
            };

            Action no = delegate
            {
                UIManager.Instance.Hide("WarnningUI");
            };

            WarnningStruct warn = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245], yes, no);
            WarnningUI.AddWarnning(warn);      
        }
        else
        {
            // The server request goes first, and the local cash is reduced without waiting for a
            // reply.
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuy(0);
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash -= 15;
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void OnDestroy()
    {
        base.OnDestroy();
    }
#endregion

#region Public Func

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh(long coins, int cash)
    {
        // Both values pass through the same MathHelper formatter.
        this.CoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(coins);
        this.CashLabel.text = MathHelper.Instance.Get888Comma888FormatString(cash);
    }

    public void SetBoxUIShow()
    {
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box > 0)
        {
            for (int i = 0; i < ShowBox.Length; i++)
            {
                ShowBox[i].SetActive(true);
            }
            // While a reward popup is open, the box visuals are left alone and only the box models
            // and claim button change.
            if (!UIManager.Instance.ContainsUI("PopUpGotFragUI"))
            {
                SetDefalutShow();
                if (!ShowBoxAni.enabled)
                {
                    ShowBoxEct.SetActive(true);
                    ShowBoxAni.enabled = true;
                }
                ShowBoxObj.SetActive(true);
            }
            // Re-enables the claim button that OnPressOpenBoxHandler disabled.
            ClickBoxObj.isEnabled = true;
        }
        else
        {
            // With no boxes, everything is reset, then the buy button and the idle show animation
            // are turned back on.
            SetDefalutShow();
            for (int i = 0; i < ShowBox.Length; i++)
            {
                ShowBox[i].SetActive(false);
            }
            NGUITools.SetActive(ClickBoxObj.gameObject, false);
            NGUITools.SetActive(BuyBoxObj, true);
            ShowBoxEct.SetActive(true);
            ShowBoxAni.enabled = true;
            ShowBoxObj.SetActive(true);
        }
    }

    public void SetDefalutShow()
    {
        // Turns off every show and open visual and the buy button. Callers switch back on whatever
        // they need.
        ShowBoxEct.SetActive(false);
        ShowBoxAni.enabled = false;
        ShowBoxObj.SetActive(false);
        OpenBoxEct.SetActive(false);
        OpenBoxAni.enabled = false;
        OpenBoxObj.SetActive(false);
        NGUITools.SetActive(BuyBoxObj, false);
    }
#endregion
}
