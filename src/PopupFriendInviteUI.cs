/*
 * Reports a received friend invite. The player can claim it, which sends thanks and clears all
 * pending requests, or close it. Both paths set the "Invited" preference and log its event only
 * the first time.
 */
using UnityEngine;

public class PopupFriendInviteUI : BaseUI
{
    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;
    public UILabel InfoLabel;
    bool sendgift = false;
    public override void Show()
    {
        // SendToWhoName needs at least one entry, or this throws.
        InfoLabel.text = string.Format(JsonManager.Instance.languageConfigure[794], FacebookHandler.Instance.SendToWhoName[0]);
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
        // Reset on every Show so that a close after a claim from an earlier showing still logs
        // feedback_no.
        sendgift = false;
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    public void OnpressClaimHandler()
    {
        if (PlayerPrefs.GetInt("Invited", 0) == 0)
        {
            PlayerPrefs.SetInt("Invited", 1);
            FacebookHandler.Instance.AlikeLog("Invited", 0);
            AnalyticsManager.Instance.CustomEvent("number", "Invited", "all", 1);
        }
        AnalyticsManager.Instance.CustomEvent("number", "friend_feedback_yes", "all", 1);
        FacebookHandler.Instance.SendThanksMessage();
        FacebookHandler.Instance.DelectAllrequests();
        // Set before closing, so OnPressCloseHandler skips the "no" logging.
        sendgift = true;
        OnPressCloseHandler();
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopupFriendInviteUI");
    }

    public void OnPressCloseHandler()
    {
        if(!sendgift)
        {
            if (PlayerPrefs.GetInt("Invited", 0) == 0)
            {
                PlayerPrefs.SetInt("Invited", 1);
                FacebookHandler.Instance.AlikeLog("Invited", 0);
                AnalyticsManager.Instance.CustomEvent("number", "Invited", "all", 1);
            }
            AnalyticsManager.Instance.CustomEvent("number", "friend_feedback_no", "all", 1);
        }
        UIManager.Instance.Hide("PopupFriendInviteUI");
    }
}
