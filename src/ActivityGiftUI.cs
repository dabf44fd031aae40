/*
 * Shows the gift-pack activity page. Init casts the activity to LTGift, and Create builds one
 * pooled ActivityGiftComponentUI card per gift asset, fills each from the JSON gift configuration
 * at the same position and lays the cards out left to right. Update runs the countdown once a gift
 * is set. Refresh reapplies each card's bought mask, and RefreshGiftBtnState re-enables the button
 * of the product held in ShopUI.ProductId.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityGiftUI : BaseUI
{

    public UIScrollView ScrollView;
    public Transform ListTrans;
    public UILabel Des;
    public UILabel timer;
    public UISprite TimerIcon;
    
    private int StartX;

    private List<ActivityGiftComponentUI> ListScript;
    private List<ActivityGiftConfigure> giftConfigure;
    private LTGift gift;

    void Awake()
    {
        StartX = 0;
        ListScript = new List<ActivityGiftComponentUI>();
        // The configuration list is read once, and Create indexes it by gift asset position, so it
        // needs at least as many entries as there are assets.
        giftConfigure = JsonManager.Instance.activityGiftConfigure;
    }

    /// <summary>
    /// Cards are built only when the activity map is non-empty. The labels below are set only
    /// then too.
    /// </summary>
    public void Init(ActivityBase activityBase)
    {
        if (ActivityManager.Instance.map.Count > 0) 
        {
            gift = activityBase as LTGift;
            Create();
            Des.text = JsonManager.Instance.languageConfigure[gift.des];
            timer.text = SetTimeShow(gift.closeTime);
        }
    }

    void Create()
    {

        int index = 0;
        for (int i = 0; i < gift.Assets.Count; i++)
        {
            if (ListScript.Count == index)
            {
                UIManager.Instance.CreateComponentUI("ActivityGiftComponentUI", ListTrans, index);
                ListScript.Add(UIManager.Instance.GetComponentUI("ActivityGiftComponentUI", index) as ActivityGiftComponentUI);
            }
            // Titles come from consecutive language entries starting at 772, one per card
            // position.
            ListScript[index].Title.text = JsonManager.Instance.languageConfigure[772 + index];
            NGUITools.SetActive(ListScript[index].gameObject, true);
           
            // Product id and asset come from the configuration, while the icon comes from the
            // activity's Icons list at the same index.
            ListScript[index++].Init(giftConfigure[i].ProdctId, giftConfigure[i].Asset, i, gift.Mark,gift.Icons[i]);
            ResetPosition();
            ScrollView.ResetPosition();
        }

        // Cards beyond the current gift count are hidden and kept for reuse.
        for (int i = index; i < ListScript.Count; i++)
        {
            NGUITools.SetActive(ListScript[i].gameObject, false);
        }
    }

    void Update()
    {
        // gift is set only by an Init that runs while the activity map is non-empty; until then
        // the timer is left untouched.
        if (gift != null)
            timer.text = SetTimeShow(gift.closeTime);
    }

    public void ResetPosition()
    {
        // Cards sit side by side with a 10-unit gap; e.g. widths of 200 place them at 0, 210, 420.
        // y is kept.
        int X= StartX;
        int count = ListScript.Count;
        for (int i = 0; i < count; i++)
        {
            ListScript[i].transform.localPosition = new Vector3(X, ListScript[i].transform.localPosition.y);
            X += ListScript[i].BackGroundSpr.width + 10;
        }
    }

    void OnDestroy()
    {
        // Cards are registered in UIManager by position, so they are released by index.
        int length = ListScript.Count;
        for (int i = 0; i < length; i++)
        {
            UIManager.Instance.DestroyComponentUI("ActivityGiftComponentUI", i);
        }
        UIManager.Instance.DestroyUI("ActivityGift");
    }


    /// <summary>
    /// 设置倒计时
    /// </summary>
    public string SetTimeShow(DateTime endTime)
    {
        return MathHelper.Instance.GetTimeString((endTime - TimeManager.Instance.ServerTime));
    }


    /// <summary>
    /// 刷新购买按钮
    /// </summary>
    public void Refresh()
    {
        //直接刷新全部
        for (int i = 0; i < ListScript.Count; i++)
        {
            ListScript[i].RefreshUI();
        }
    }

    /// <summary>
    /// 刷新礼包购买按钮状态
    /// </summary>
    public void RefreshGiftBtnState()
    {
        // Only the first card matching the pending product is re-enabled, and the pending id is
        // cleared so a later call finds no match.
        for (int i = 0; i < ListScript.Count; i++)
        {
            if (ListScript[i].productId == ShopUI.ProductId)
            {
                ListScript[i].BuyBtn.isEnabled = true;
                ShopUI.ProductId = string.Empty;
                break;
            }
        }
    }
}
