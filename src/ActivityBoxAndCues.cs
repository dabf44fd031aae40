/*
 * Shows a timed activity card for activity types 2 and 3. Init loads the card texture from
 * Resources under Texture/Menu, sets the title and description from the language table and starts
 * the countdown; type 2 also shows a buy button. Update refreshes the countdown each frame, and
 * the buy handler opens the UI named by the activity and calls its box handler.
 */
using UnityEngine;
using System;

public class ActivityBoxAndCues : BaseUI
{
    public UILabel timer;
    public UISprite TimerIcon;
    public UILabel title;
    public UILabel des;
    public UIButton buyBtn;
    public UITexture Icon;

    LTButton ltBtn;
    LTNoButton ltNoBtn;
    ActivityBase activityBase;
    void Awake()
    {
    }

    public void Init(ActivityBase activityBase)
    {
        this.activityBase = activityBase;
        // Nothing is set while the activity map is empty.
        if (ActivityManager.Instance.map.Count > 0)
        {
            if (activityBase.type == 2)//一般按钮活动
            {
                ltBtn = activityBase as LTButton;
                buyBtn.gameObject.SetActive(true);
                Icon.mainTexture = Resources.Load("Texture/Menu/" + ltBtn.Texture) as Texture2D;
                title.text = JsonManager.Instance.languageConfigure[ltBtn.name];
                des.text = JsonManager.Instance.languageConfigure[ltBtn.des];
                timer.text = SetTimeShow(ltBtn.closeTime);
                // The timer icon is shifted left by the label's width less 9 so it sits beside the
                // countdown text, and the shift is applied again on each Init.
                TimerIcon.transform.localPosition = new Vector3(TimerIcon.transform.localPosition.x - timer.width + 9, TimerIcon.transform.localPosition.y, 0);
            }
            else if (activityBase.type == 3)//无活动按钮活动
            {
                ltNoBtn = activityBase as LTNoButton;
                buyBtn.gameObject.SetActive(false);
                Icon.mainTexture = Resources.Load("Texture/Menu/" + ltNoBtn.Texture) as Texture2D;
                title.text = JsonManager.Instance.languageConfigure[ltNoBtn.name];
                des.text = JsonManager.Instance.languageConfigure[ltNoBtn.des];
                timer.text = SetTimeShow(ltNoBtn.closeTime);
            }
        }
    }

    void Update()
    {
        if (activityBase.type == 2)
        {
            timer.text = SetTimeShow(ltBtn.closeTime);
        }
        else if (activityBase.type == 3)
        {
            timer.text = SetTimeShow(ltNoBtn.closeTime);
        }
    }

    void OnDestroy()
    {
        UIManager.Instance.DestroyUI("ActivityBoxAndCues");
    }

    public void OnpressBuyHandler()
    {
        // The UI is created first so that GetUI can return it, and it must be a ShopUI for the
        // cast to work.
        UIManager.Instance.CreateUI(ltBtn.ButtonOpenUIName);
        (UIManager.Instance.GetUI(ltBtn.ButtonOpenUIName) as ShopUI).OnPressBoxHanlder();
    }

    /// <summary>
    /// 设置倒计时
    /// </summary>
    public string SetTimeShow(DateTime endTime)
    {
        return MathHelper.Instance.GetTimeString((endTime - TimeManager.Instance.ServerTime));
    }

}
