/*
 * Registration popup that checks the nickname, username, password and email in that order and
 * shows only the first error found. Valid input goes to LoginUI.EnterGame with register set to
 * true. It uses the same tween-based show and hide as the login popup, with PlayHideOutFinished
 * destroying it and opening the login popup if goLogin is set. Each text-change handler clears its
 * field's error once the field is non-empty.
 */
using UnityEngine;

public class PopUpRegisterUI : BaseUI
{
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    public TweenAlpha MaskTweenAlpha;
    

    public UIInput EmailInput;
    public UIInput PasswordInput;
    public UIInput UserNameInput;
    public UIInput NickNameInput;
    public UIToggle toggle;
    public UILabel Error_Nick;
    public UILabel Error_User;
    public UILabel Error_pwd;
    public UILabel Error_email;
    private bool goLogin = false;

    void Start()
    {
    }

    void Update()
    {
       
    }

    public  override void Show()
    {
        ShowIn.PlayForward();
        MaskTweenAlpha.PlayForward();
    }
    
     
   
    public override void Hide()
    {
        HideOut.PlayForward();
        MaskTweenAlpha.PlayReverse();
    }
    
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpRegisterUI");
        // Destroys first, then opens the login popup when goLogin was set.
        if (goLogin)
        {
            UIManager.Instance.CreateUI("PopUpLoginUI");
        }
    }

    public void OnPressCloseHandler()
    {
        goLogin = false;
        UIManager.Instance.Hide("PopUpRegisterUI");
    }

    public void OnPressRegisterHandler()
    {
        // Does nothing unless LoginUI exists, since that screen performs the login.
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            // Checks stop at the first failure, so one press sets at most one error label; e.g. an
            // empty nickname with a short username shows only the nickname error.
            if (NickNameInput.value == string.Empty)
            {
                Error_Nick.text = JsonManager.Instance.languageConfigure[494];
            }
            else if (UserNameInput.value == string.Empty)
            {
                Error_User.text = JsonManager.Instance.languageConfigure[495];
            }
            else if (UserNameInput.value.Length < 6)
            {
                Error_User.text = JsonManager.Instance.languageConfigure[496];
            }
            else if (PasswordInput.value == string.Empty)
            {
                Error_pwd.text = JsonManager.Instance.languageConfigure[498];
            }
            else if (EmailInput.value == string.Empty)
            {
                Error_email.text = JsonManager.Instance.languageConfigure[497];
            }
            else
            {
                // Nickname and icon URL go into user data before EnterGame, which receives the
                // username as its user ID argument.
                PlayerDataManager.Instance.currRoledata.userbase.NickName = NickNameInput.value;
                PlayerDataManager.Instance.currRoledata.userbase.IconUrl = "X";
                (UIManager.Instance.GetUI("LoginUI") as LoginUI).EnterGame(EmailInput.value, PasswordInput.value, UserNameInput.value, true);
            }
        }
    }

    public void OnPressGoLoginHandler()
    {
        goLogin = true;
        UIManager.Instance.Hide("PopUpRegisterUI");
    }

    public void OnPressSavePwd()
    {
        (UIManager.Instance.GetUI("LoginUI") as LoginUI).SavePsw = toggle.value;
    }

    public void OnChangeUserText()
    {
        // Clears the error for any non-empty username, including ones under 6 characters; the
        // length rule is checked again only on submit.
        if (UserNameInput.value != string.Empty)
        {
            Error_User.text = string.Empty;
        }
        if (UserNameInput.value.Length > 6)
        {
            Error_User.text = string.Empty;
        }

    }

    public void OnChangeNickText()
    {
        if (NickNameInput.value != string.Empty)
        {
            Error_Nick.text = string.Empty;
        }

    }

    public void OnChangePwdText()
    {
        if (PasswordInput.value != string.Empty)
        {
            Error_pwd.text = string.Empty;
        }
    }

    public void OnChangeEmailText()
    {
        if (EmailInput.value != string.Empty)
        {
            Error_email.text = string.Empty;
        }
    }
}
