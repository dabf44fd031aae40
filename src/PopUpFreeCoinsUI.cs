/*
 * Shows the free-coins pop-up: a countdown to the next free time and the coins the player can
 * claim now. Awake sets the VIP icon and multiplier label once. Update runs about once per second:
 * it shows the time left until FreeTime plus 8 hours as six digit labels, and sets Gold to the
 * elapsed free-coin minutes divided by 10, capped at 48. Receiving multiplies Gold by the VIP rate
 * when there is one, queues the coin gain and sends the free-coins request to the server.
 */
using UnityEngine;
using System;

public class PopUpFreeCoinsUI : BaseUI
{
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    public TweenAlpha MaskAlpha;

    public UILabel DesLable;

    public UILabel TimeLable1;
    public UILabel TimeLable2;
    public UILabel TimeLable3;
    public UILabel TimeLable4;
    public UILabel TimeLable5;
    public UILabel TimeLable6;

    public UILabel FreeGoldCoins;
    public UISprite VipIcon;

    private int Gold;

    void Awake()
    {
        InitFreeGoldCoinsData();
    }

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

    /// <summary>
    /// Together these limit Update to once per second; the -1 start lets the first frame pass.
    /// </summary>
    private float updateDeltaTime = 1f;
    private float lastUpdateTime = -1f;
    // Update is called once per frame
    void Update()
    {
        // Returns until a full second has passed since the last refresh.
        if (updateDeltaTime + lastUpdateTime > Time.time)
        {
            return;
        }

        lastUpdateTime = Time.time;

        // The countdown target is 8 hours after the stored free time; once that is past, all
        // digits show 0.
        DateTime _laststime = TimeManager.Instance.FreeTime.AddHours(8);
        if (_laststime < TimeManager.Instance.ServerTime)
        {
            _laststime = TimeManager.Instance.ServerTime;
            //领取时间
            TimeLable1.text = "0";
            TimeLable2.text = "0";
            TimeLable3.text = "0";
            TimeLable4.text = "0";
            TimeLable5.text = "0";
            TimeLable6.text = "0";
        }
        else
        {
            // Digit layout: the first is always 0, then hours, tens and ones of minutes, tens and
            // ones of seconds. For example 2:37:05 left shows 0,2,3,7,0,5.
            TimeLable1.text = "0";
            TimeLable2.text = ((_laststime - TimeManager.Instance.ServerTime).Hours).ToString();
            TimeLable3.text = ((_laststime - TimeManager.Instance.ServerTime).Minutes / 10).ToString();
            TimeLable4.text = ((_laststime - TimeManager.Instance.ServerTime).Minutes % 10).ToString();
            TimeLable5.text = ((_laststime - TimeManager.Instance.ServerTime).Seconds / 10).ToString();
            TimeLable6.text = ((_laststime - TimeManager.Instance.ServerTime).Seconds % 10).ToString();
        }

        // Minutes are capped at 480, so Gold is at most 48; for example 125 minutes gives 12.
        int minitue = (int)TimeManager.Instance.GetFreeCoinsDeltaTime().TotalMinutes;
        if(minitue > 480)
        {
            minitue = 480;
        }
        Gold = minitue / 10;

        DesLable.text = Gold.ToString();
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopUpFreeCoinsUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpFreeCoinsUI");
    }

    public void OnPressReceiveHandler()
    {
        // Nothing happens at 0 gold. The VIP multiplier is applied only when the config and user
        // data exist and the VIP level minus 1 is a valid index of 0 or more.
        if (Gold > 0)
        {
            if (JsonManager.Instance.vipConfigure != null && PlayerDataManager.Instance.currRoledata.userbase != null
                && (MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1) >= 0)
            {
                // Example: 12 gold at a FreeGoldCoins rate of 1.5 gives 18; the cast to int drops
                // any fraction.
                Gold = (int)(Gold * JsonManager.Instance.vipConfigure[MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].FreeGoldCoins);
            }

            // The coin gain is queued with MainLeftBottomUI's FaceBookRewardTrans as its
            // transform, so that UI must be open.
            GoldAndDiamondData data = new GoldAndDiamondData("MainRightTopUI", Gold, 0,((UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI) as MainLeftBottomUI).FaceBookRewardTrans , false);
            GoldAndDiamongManager.Instance.Add(data);
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetFreeCoins();
        }
    }
	
	private void InitFreeGoldCoinsData()
	{
		// Unlike the receive handler, this indexes vipConfigure without a range check; GetVipLevel
		// gives 1 or more, so the index is never below 0.
		VipIcon.spriteName = MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip).ToString();

        FreeGoldCoins.text = "x " + JsonManager.Instance.vipConfigure[MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].FreeGoldCoins.ToString();
	}
}
