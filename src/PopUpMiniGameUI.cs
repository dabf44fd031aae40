/*
 * Slides a mini-game menu in and out with two position tweens, and opens either the slot machine
 * or the 28-point game, logging an analytics event for each. PlayHideOutFinished destroys the menu
 * by its registered name.
 */
using UnityEngine;

public class PopUpMiniGameUI : BaseUI 
{
    public TweenPosition ShowIn;
    public TweenPosition HideOut;
    public override void Show()
    {
        ShowIn.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpMiniGameUI");
    }

    public void OnPressSlotHandler()
    {
        SlotsManager.Instance.Getweight();
        UIManager.Instance.CreateUI("PopUpSlotMachineUI");
        AnalyticsManager.Instance.CustomEvent("Slot", "print_slot_mainmenu", "all", 1);
        // The slot popup's static counters are cleared and its starting coin balance is recorded
        // after the popup is created, so each visit counts from zero against the current coins.
        PopUpSlotMachineUI.times_50 = 0;
        PopUpSlotMachineUI.times_500 = 0;
        PopUpSlotMachineUI.times_5k = 0;
        PopUpSlotMachineUI.times_50k = 0;
        PopUpSlotMachineUI.begincoins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
    }

    public void OnPress28PointHandler()
    {
        AnalyticsManager.Instance.CustomEvent("28", "print_minigame", "all", 1);
        UIManager.Instance.CreateUI("PopUp28PointUI");
    }
}
