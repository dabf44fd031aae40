/*
 * Asks the player to pick guest or Facebook login, and showing it hides LoginUI's buttons. The
 * guest choice enters through LoginUI with the device UDID. The Facebook choice is passed to
 * LoginUI, or to MainLeftBottomUI when LoginUI is absent.
 */
using UnityEngine;

public class PopupFaceBookLoginUI : BaseUI
{
    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;

    public override void Show()
    {
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            LoginUI script = UIManager.Instance.GetUI("LoginUI") as LoginUI;
            script.HideBtn();
        }
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    /// <summary>
    /// Destroys the popup; Hide only starts its tween.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopupFaceBookLoginUI");
    }

    /// <summary>
    /// Hides the popup and logs the guest choice. Then, only if LoginUI is open, it enters the game
    /// with the device UDID as the id.
    /// </summary>
    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopupFaceBookLoginUI");
        LogHelper.Instance.Log("guest");
        AnalyticsManager.Instance.LogScreen("ClickGuest");
        while(string.IsNullOrEmpty(StoreKitManager.GetUDID()))
        {
            break;
        }
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            LoginUI script = UIManager.Instance.GetUI("LoginUI") as LoginUI;
            script.EnterGame(string.Empty, "<guest-password>", StoreKitManager.GetUDID(), false, 3);
        }
    }

    /// <summary>
    /// LoginUI is preferred over MainLeftBottomUI, and the popup is hidden either way.
    /// </summary>
    public void OnPressLoginFaceBookHandler()
    {
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            LoginUI script = UIManager.Instance.GetUI("LoginUI") as LoginUI;
            script.OnPressFaceBookHandler();
        }
        else if (UIManager.Instance.ContainsUI("MainLeftBottomUI"))
        {
            (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).OnOPressFaceBookHanlder();
        }
        UIManager.Instance.Hide("PopupFaceBookLoginUI");
    }
}
