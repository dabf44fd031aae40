/*
 * Defines a slot item that shows a sprite named after its integer value (value 7 shows sprite
 * "7"), and the slot machine rules popup. The popup scales and fades in on Show, plays its
 * scale-out and fade-out on Hide, and is destroyed through PlayHideOutFinished.
 */
using UnityEngine;

public class Item : BaseUI
{
    public int Value;
    public UISprite Icon;

    public void Init(int value)
    {
        this.Value = value;
        Icon.spriteName = value.ToString();
    }
}
public class PopUpSlotMachineRuleUI : BaseUI
{
    public TweenScale ShowIn,HideOut;

    public TweenAlpha MaskAlpha;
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
    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopUpSlotMachineRuleUI");
    }

    public void PlayHideOutFinished()
    {
         UIManager.Instance.DestroyUI("PopUpSlotMachineRuleUI");
    }
}
