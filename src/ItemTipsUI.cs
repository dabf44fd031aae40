/*
 * Shows a tooltip bubble: text in a label over a background sprite that points up or down. Both
 * Init overloads size the sprite to the text. They flip it 180 degrees about X whenever the
 * requested mode differs from the one stored in CurrMode, then place the label above or below the
 * sprite.
 */
using UnityEngine;

public class ItemTipsUI : BaseUI
{
    public UILabel Content;
    public UISprite Sprite;
    /// <summary>
    /// Tracks the sprite's current orientation; the first Init with DOWN flips it once, and further
    /// DOWN calls leave it as is.
    /// </summary>
    ItemTipsMode CurrMode = ItemTipsMode.UP;

    private int ArrowHight = 14;
    
    public override void Show()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // Deactivating and then reactivating the object makes Unity run its enable callbacks again
        // even if it was already active.
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(gameObject, true);
        base.Show();
    }

    public void Init(string language, ItemTipsMode mode = ItemTipsMode.UP)
    {
        Content.text = language;
        // Background height is the text height plus the arrow plus 10 of padding; e.g. a 40-high
        // label gives 64.
        Sprite.height = Content.height+ArrowHight+10;
        if (CurrMode != mode)
        {
            Sprite.transform.Rotate(new Vector3(180, 0, 0));
            CurrMode = mode;
        }

        if(mode ==ItemTipsMode.UP)
        {
            Sprite.transform.localPosition = Vector3.zero;
            // In UP mode the label sits at the text height plus 16 above the sprite origin; e.g.
            // 40 gives y 56.
            Content.transform.localPosition = new Vector3(0, Content.height + ArrowHight+2, 0);
        }
        else
        {
            Sprite.transform.localPosition = Vector3.zero;
            Content.transform.localPosition = new Vector3(0, -ArrowHight - 5, 0);
        }
    }

    public void Init(int languageID, ItemTipsMode mode = ItemTipsMode.UP)
    {
        Content.text = JsonManager.Instance.languageConfigure[languageID];
        Sprite.height = Content.height + ArrowHight+10;
        if (CurrMode != mode)
        {
            Sprite.transform.Rotate(new Vector3(180, 0, 0));
            CurrMode = mode;
        }

        if (mode == ItemTipsMode.UP)
        {
            Sprite.transform.localPosition = Vector3.zero;
            Content.transform.localPosition = new Vector3(0, Content.height + ArrowHight+2, 0);
        }
        else
        {
            Sprite.transform.localPosition = Vector3.zero;
            Content.transform.localPosition = new Vector3(0, -ArrowHight - 5, 0);
        }
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.DestroyUI("ItemTipsUI");
    }
}
