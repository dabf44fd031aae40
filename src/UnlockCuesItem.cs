/*
 * Buys the cue shown in one unlock slot: a nonzero Coins price is charged in gold, otherwise the
 * Cash price in diamonds. Each path queues a warning dialog. When the balance is short, the dialog
 * offers the shop; when it covers the price, confirming sends the buy request, sets the static
 * IsBuy flag and hides both the dialog and PopUpUnlockCues.
 */
using UnityEngine;

public class UnlockCuesItem : BaseUI
{
    public int CuesID;
    /// <summary>
    /// Static, so all slots share it; it is set true on a confirmed purchase and is not reset in
    /// this class.
    /// </summary>
    public static bool IsBuy = false;
    public UITexture CuesIcon;
    public UILabel Label;
    public UILabel ForceLabel;
    public UILabel AimLabel;
    public UILabel SpinLabel;
    public UILabel TimeLabel;
    public UILabel TraceLabel;
    public UILabel PriceLabel;
    public UISprite Icon;
    /// <summary>
    /// Price fields written by PopUpUnlockCues; a nonzero Coins takes precedence over Cash.
    /// </summary>
    public int Coins;
    public int Cash;

    public void OnPressBuyCuesHandler()
    {
        if (Coins != 0)
        {
            // The test is strictly greater, so a balance equal to the price is enough: 500 coins
            // buys a 500-coin cue.
            if (Coins > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins)
            {
                WarnningStruct warnningInfo = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522],
                    () =>
                    {
                        UIManager.Instance.CreateUI("ShopUI");
                        ((ShopUI)UIManager.Instance.GetUI("ShopUI")).OnPressGoldHandler();
                        UIManager.Instance.Hide("WarnningUI");
                    },
                    () => { UIManager.Instance.Hide("WarnningUI"); },
                    1);
                WarnningUI.AddWarnning(warnningInfo);
            }
            else
            {
                string temp = string.Format(JsonManager.Instance.languageConfigure[592], Coins.ToString());
                WarnningStruct warnningInfo = new WarnningStruct(string.Empty, temp,
                    () =>
                    {
                        IsBuy = true;
                        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(CuesID);
                        UIManager.Instance.Hide("WarnningUI");
                        UIManager.Instance.Hide("PopUpUnlockCues");
                    },
                    () => { UIManager.Instance.Hide("WarnningUI"); },
                    1);
                WarnningUI.AddWarnning(warnningInfo);
            }

        }
        else if (Cash > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
        {
            WarnningStruct warnningInfo = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245],
                () =>
                {
                    UIManager.Instance.CreateUI("ShopUI");
                    ((ShopUI)UIManager.Instance.GetUI("ShopUI")).OnPressDiamondHandler();
                    UIManager.Instance.Hide("WarnningUI");
                },
                () => { UIManager.Instance.Hide("WarnningUI"); },
                1);
            WarnningUI.AddWarnning(warnningInfo);
        }
        else
        {
            WarnningStruct warnningInfo = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[545],Cash),
                () =>
                {
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(CuesID);
                    IsBuy = true;
                    UIManager.Instance.Hide("WarnningUI");
                    UIManager.Instance.Hide("PopUpUnlockCues");
                },
                () => { UIManager.Instance.Hide("WarnningUI"); },
                1);
            WarnningUI.AddWarnning(warnningInfo);
        }
    }
}
