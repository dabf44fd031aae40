/*
 * Shows a login-failure dialog whose title and message come from Init. The dialog slides in while
 * a mask fades in, and slides out while the mask fades back. Retry hides the dialog, brings back
 * the login screen's buttons if that screen exists, and disconnects the server session. Practice
 * switches the game to offline play: it clears the loading and login panels, hides the dialog, and
 * builds the offline main screen.
 */
using UnityEngine;

public class LoginFailedUI : BaseUI
{
    public TweenPosition ShowIn;
    public TweenPosition HideOut;

    public TweenAlpha MaskAlpha;

    public UILabel TitleLabel;
    public UILabel DesLabel;

    public override void Show()
    {
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    public void Init(string title, string des)
    {
        TitleLabel.text = title;
        DesLabel.text = des;
    }

    /// <summary>
    /// 重试面板
    /// </summary>
    public void OnPressRetryHandler()
    {
        Hide();

        // The login screen may already be gone, so its buttons are restored only when UIManager
        // still holds it.
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            (UIManager.Instance.GetUI("LoginUI") as LoginUI).ShowBtn();
        }

        PlayerIOServerSessionManager.Instance.Disconnect();
    }

    /// <summary>
    /// 离线面板
    /// </summary>
    public void OnPressPracticeHandler()
    {
        DataManager.Instance.LoginState = LoginType.Offline;
        InterstitialAdsManager.Inastance.Load();

        // Each panel is checked before it is destroyed or hidden, so a missing panel is skipped
        // instead of looked up.
        if (UIManager.Instance.ContainsUI("Loading"))
        {
            UIManager.Instance.DestroyUI("Loading");
        }

        NewGameManager.Instance.IsDisconnect = false;
        if (UIManager.Instance.ContainsUI("PopUpRegisterUI"))
        {
            UIManager.Instance.Hide("PopUpRegisterUI");
        }

        if (UIManager.Instance.ContainsUI("PopUpLoginUI"))
        {
            UIManager.Instance.Hide("PopUpLoginUI");
        }

        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            UIManager.Instance.DestroyUI("LoginUI");
        }

        Hide();

        UIManager.Instance.CreateUI("PopupOfflineUI");
        UIManager.Instance.CreateUI("MainBackLoginUI", UIManager.Instance.LeftTop, true);
        // Both panels must exist before the cast below, which switches MainRightBottomUI to its
        // offline layout right after it is created.
        UIManager.Instance.CreateUI("MainRightBottomUI", UIManager.Instance.RightBottom, true);
        (UIManager.Instance.GetUI("MainRightBottomUI") as MainRightBottomUI).Offline();

        (UIManager.Instance.GetUI("MainBG") as MainBG).ShowDefalutBG();
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("LoginFailedUI");
    }

    /// <summary>
    /// Destroys the dialog through UIManager by name. Hide only plays the tweens and does not
    /// remove the panel.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("LoginFailedUI");
    }
}
