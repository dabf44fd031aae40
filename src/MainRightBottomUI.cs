/*
 * Shows and hides the main menu's lower-right button group by playing one position tween forward
 * or in reverse. Each Show sets the rank and setting buttons visible only when the current panel
 * type is the room bar. The very first Show waits 0.4 seconds before sliding in, and later ones
 * slide in at once. The press handlers open popups and log analytics events, and Offline
 * rearranges the group for offline play.
 */
using UnityEngine;
using System.Collections;

public class MainRightBottomUI : BaseUI
{
    public TweenPosition ShowIn;

    public GameObject RankObj;
    public GameObject SettingObj;
    public GameObject ShopObj;

    /// <summary>
    /// Stays false until the delayed first slide-in has run; after that Show skips the 0.4 second
    /// wait.
    /// </summary>
    private bool visted = false;

    private IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(0.4f);
        ShowIn.PlayForward();
        visted = true;
    }

    public override void Show()
    {
        if (DataManager.Instance.uiPanelType == UIPanelType.RoomBar)
        {
            NGUITools.SetActive(RankObj, true);
            NGUITools.SetActive(SettingObj, true);
        }
        else
        {
            NGUITools.SetActive(RankObj, false);
            NGUITools.SetActive(SettingObj, false);
        }
        if (!visted)
        {
            StartCoroutine(WaitForShow());
        }
        else
        {
            ShowIn.PlayForward();
        }
    }

    public override void Hide()
    {
        ShowIn.PlayReverse();
    }

    public void OnFinished()
    {
        EventDelegate temp = null;
        // temp is declared before Add so the lambda can capture the delegate that Add returns and
        // remove itself, which makes this a one-shot hook: the next time the tween finishes, Show
        // runs again and the callback is gone.
        temp = EventDelegate.Add(ShowIn.onFinished, delegate()
        {
            Show();
            ShowIn.RemoveOnFinished(temp);
        });
    }

    public void OnPressRankPanel()
    {
        UIManager.Instance.CreateUI("PopUpRankingListUI");
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressRank", "all", 1);
    }

    public void OnPressShopPanel()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressShop", "all", 1);
        Eventmanager.Instance.AddState(ClickType.shop);
        // Logs a second, narrower event on top of the "all" event, only while the firstin state is
        // set.
        if (Eventmanager.Instance.OnState(clipid.firstin))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressShop", "firstin", 1);
        }
        UIManager.Instance.CreateUI("ShopUI", UIManager.Instance.Center, false);
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGiftHanlder();
    }

    public void OnPressSettingPanel()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressSetting", "all", 1);
        Eventmanager.Instance.AddState(ClickType.shop);
        if (Eventmanager.Instance.OnState(clipid.firstin))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressSetting", "firstin", 1);
        }
        UIManager.Instance.CreateUI("PopUpSettingUI");
    }

    /// <summary>
    /// Hides shop and rank, then moves the setting button to the shop button's old local position
    /// so it takes that slot.
    /// </summary>
    public void Offline()
    {
        ShopObj.SetActive(false);
        RankObj.SetActive(false);
        SettingObj.transform.localPosition = ShopObj.transform.localPosition;
    }
}
