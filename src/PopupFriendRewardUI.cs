/*
 * Grants 1000 coins for each invited friend who joined. Show fills the labels, and claim logs
 * analytics, asks the server for the reward, plays the coin effects, clears requests and closes.
 */
using UnityEngine;

public class PopupFriendRewardUI : BaseUI
{
    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;
    public UILabel InviteFriendNum;
    public UILabel RewardValue;
    public Transform RewardIcon;

    long DefalutCoins = 1000;

    public override void Show()
    {
        Init();
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    public void OnpressClaimHandler()
    {
        AnalyticsManager.Instance.CustomEvent("number", "friend_reward", "all", FacebookHandler.Instance.IInviteAndTheyComenumber);

        if (PlayerPrefs.GetInt("friend_reward", 0) == 0)
        {
            PlayerPrefs.SetInt("friend_reward", 1);
            FacebookHandler.Instance.AlikeLog("friend_reward", 0);
        }
        AssetStruct asset = new AssetStruct();
        // Three joined friends give 1000 × 3 = 3000 coins.
        asset.addCoins(DefalutCoins * FacebookHandler.Instance.IInviteAndTheyComenumber);

        // The coin effect flies to MainLeftBottomUI's reward transform. This throws if that UI is
        // absent.
        GoldAndDiamongManager.Instance.Add(new GoldAndDiamondData("MainRightTopUI", DefalutCoins * FacebookHandler.Instance.IInviteAndTheyComenumber, 0, (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).FaceBookRewardTrans, false,0));

        // The reward reaches the server through the asset's string form.
        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetTurntableReward(asset.ToString());

        FacebookHandler.Instance.DelectAllrequests();

        GoldAndDiamongManager.Instance.SetGoldOrDiamondEffect(DefalutCoins * FacebookHandler.Instance.IInviteAndTheyComenumber, 0);

        OnPressCloseHandler();
    }

    void Init()
    {
        InviteFriendNum.text = string.Format(JsonManager.Instance.languageConfigure[789], FacebookHandler.Instance.IInviteAndTheyComenumber.ToString());
        RewardValue.text = (DefalutCoins * FacebookHandler.Instance.IInviteAndTheyComenumber).ToString();
        // Sets x to minus half the label width, so a value 80 wide puts the icon at -40.
        RewardIcon.transform.localPosition = 
            new Vector3(-(RewardValue.width/2), RewardIcon.transform.localPosition.y, 0);
        // Adding 100 to the popup count puts this panel above panels of lower depth.
        GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopupFriendRewardUI");
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopupFriendRewardUI");
    }
}
