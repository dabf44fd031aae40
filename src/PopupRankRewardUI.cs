using UnityEngine;

/// <summary>
/// The pop-up that claims last week's ranking reward. While a claim is on its way IsClaimReward
/// is set and BoxNum holds the chests it gives, which the chest pop-up then shows.
/// </summary>
public class PopupRankRewardUI : BaseUI
{
    public static int BoxNum;
    public static bool IsClaimReward;

    public UIButton ClaimBtn;
    public UILabel ClaimLabel;

    public override void Show()
    {
        RefresCliamBtn();
    }

    /// <summary>
    /// The claim button is on while last week's world reward is not claimed yet.
    /// </summary>
    public void RefresCliamBtn()
    {
        bool claimed = PlayerDataManager.Instance.currRoledata.userbase.GotWeek == WorldRankManager.Instance.GetThisWeekNumber();
        ClaimBtn.isEnabled = !claimed;
        ClaimLabel.text = JsonManager.Instance.languageConfigure[claimed ? 442 : 443];
        if (claimed)
        {
            IsClaimReward = false;
        }
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.DestroyUI("PopupRankRewardUI");
    }
}
