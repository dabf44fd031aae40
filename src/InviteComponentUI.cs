/*
 * A selectable invite row. Its selection toggle notifies the owning PopupFriendUI, which Show must
 * have found first.
 */
using UnityEngine;

public class InviteComponentUI : BaseUI
{
    public UISprite Bg;
    public UIButton BG;
    public string id;
    public UITexture HeadIcon;
    public UILabel NameLabel;
    public bool IsSelect = false;
    PopupFriendUI FriendUI;
    public override void Show()
    {
        if (UIManager.Instance.ContainsUI("PopupFriendUI"))
        {
            FriendUI = UIManager.Instance.GetUI("PopupFriendUI") as PopupFriendUI;
        }
    }

    public void InitData(string id, string url, string name)
    {
        NameLabel.text = name.ToString();
        this.id = id;
    }

    public void Select()
    {
        IsSelect = !IsSelect;
        // FriendUI is null unless Show found the popup, and the call then throws.
        FriendUI.SelectChange();
    }
}
