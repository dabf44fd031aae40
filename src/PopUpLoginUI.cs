/*
 * Email sign-in popup. It pre-fills saved credentials and tweens in and out. Closing or switching
 * to registration only starts the hide tween; PlayHideOutFinished then opens the register popup if
 * asked and destroys this one. Login passes the fields to LoginUI.EnterGame with an empty user ID
 * and register set to false.
 */
using UnityEngine;

public class PopUpLoginUI : BaseUI
{
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    public TweenAlpha MaskTweenAlpha;
    public UIInput EmailInput;
    public UIInput PasswordInput;
    public UIToggle toggle;
    private bool goRegister = false;

    void Start()
    {
        // A stored email is written only while saving is on, so the toggle is ticked and both
        // fields are filled.
        if (PlayerPrefs.GetString("email") != string.Empty)
        {
            toggle.value = true;
            EmailInput.value = PlayerPrefs.GetString("email");
            PasswordInput.value = PlayerPrefs.GetString("psw");
        }
    }

    public override void Show()
    {
        ShowIn.PlayForward();
        MaskTweenAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskTweenAlpha.PlayReverse();
    }

    /// <summary>
    /// Opens the register popup first when goRegister is set, then destroys this popup.
    /// </summary>
    public void PlayHideOutFinished()
    {
        if (goRegister)
        {
            UIManager.Instance.CreateUI("PopUpRegisterUI");
        }
        UIManager.Instance.DestroyUI("PopUpLoginUI");
    }

    public void OnPressCloseHandler()
    {
        // Reset so that a plain close does not lead on to the register popup.
        goRegister = false;
        UIManager.Instance.Hide("PopUpLoginUI");
    }

    public void OnPressLoginHandler()
    {
        AnalyticsManager.Instance.LogScreen("SignInPressLogin");
        (UIManager.Instance.GetUI("LoginUI") as LoginUI).EnterGame(EmailInput.value, PasswordInput.value,string.Empty, false);
    }

    public void OnPressGoRegisterHandler()
    {
        goRegister = true;
        AnalyticsManager.Instance.LogScreen("SignInPressRegister");
        UIManager.Instance.Hide("PopUpLoginUI");
    }

    public void OnPressSavePwd()
    {
        (UIManager.Instance.GetUI("LoginUI") as LoginUI).SavePsw = toggle.value;
    }
}
