/*
 * Entry screen for the 28-point game, with stakes of 100 and 1000 coins. A stake press first
 * checks the coin balance and, if it is short, queues a warning whose confirm button opens the
 * gold page of the shop. Otherwise it opens the match screen and records the room id in _28Data
 * and in the static lastRoomID. It then asks the room session manager to join with that stake and
 * logs an analytics event. isLoading gates the join, so repeated presses start only one.
 */
using UnityEngine;

public class PopUp28PointUI : BaseUI {
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    /// <summary>
    /// 是否加载完成，加载完成才可以点击下个界面
    /// </summary>
    public bool isLoading = true;
    /// <summary>
    /// Static, so the last chosen room id (0 for the 100 stake, 1 for 1000) outlives this screen's
    /// instance.
    /// </summary>
    public static int lastRoomID = 0;

   public override void Show()
    {
        ShowIn.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
    }

   /// <summary>
   /// Gbc
   /// </summary>
    public void OnPressRuleHandler()
   {
       AnalyticsManager.Instance.CustomEvent("28", "print_rule", "all", 1);
       UIManager.Instance.CreateUI("PopUp28PointRuleUI");
   }

    public void OnPressBackHandler()
    {
        UIManager.Instance.Hide("PopUp28PointUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUp28PointUI"); 
    }

    /// <summary>
    /// 下注100
    /// </summary>
    public void OnPress28Point1Handler()
    {
        // The balance check comes before isLoading, so a short balance still warns after a join
        // has begun. Both warning buttons hide WarnningUI; the confirm button first opens ShopUI
        // on its gold page.
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins < 100)
        {
            WarnningStruct warnningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[522], () =>
            {
                UIManager.Instance.CreateUI("ShopUI");
                (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                UIManager.Instance.Hide("WarnningUI");
            }, () =>
            {
                UIManager.Instance.Hide("WarnningUI");
            });
            WarnningUI.AddWarnning(warnningStruct);
        }
        else if (isLoading)
       {
           UIManager.Instance.CreateUI("PopUp28PointMatchUI");
           _28Data.roomid = 0;
           lastRoomID = _28Data.roomid;
           PlayerIOBlackJackRoomSessionManager.Instance.JoinRoom(100);
           // After a join, isLoading stays false, so further presses on either stake do nothing
           // here. No code in this class sets it back to true.
           isLoading = false;
           AnalyticsManager.Instance.CustomEvent("28", "join_100", "all", 1);
       }
    }

    /// <summary>
    /// 下注1000
    /// </summary>
    public void OnPress28Point2Handler()
    {
        if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins < 1000)
        {
            WarnningStruct warnningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[522], () =>
            {
                UIManager.Instance.CreateUI("ShopUI");
                (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                UIManager.Instance.Hide("WarnningUI");
            }, () =>
            {
                UIManager.Instance.Hide("WarnningUI");
            });
            WarnningUI.AddWarnning(warnningStruct);
        }
        else if (isLoading)
        {
            // Same sequence as the 100 stake, with room id 1 and stake 1000.
            UIManager.Instance.CreateUI("PopUp28PointMatchUI");
            _28Data.roomid = 1;
            lastRoomID = _28Data.roomid;
            PlayerIOBlackJackRoomSessionManager.Instance.JoinRoom(1000);
            isLoading = false;
            AnalyticsManager.Instance.CustomEvent("28", "join_1000", "all", 1);
        }
    }
}
