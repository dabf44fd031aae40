/*
 * One tab button in the activity list. InitData copies the activity's id, type and name, then
 * RefreshReadIcon counts the rewards the player can claim now and shows that count on a red badge.
 * SetMaskUI and SetDefalutUI switch the selected look. Pressing the tab asks an open
 * PopUpActivityUI to build the page for this id.
 */
using UnityEngine;

public class ActivityComponentUI : BaseUI
{
    public UISprite BackGroundSpr;
    public UILabel label;
    public bool Mark;
    public UISprite Icon;
    public int id;
    public UISprite RedIcon; 
    public UILabel RedLabel;
    public int type;
	private int des;
	private ActivityBase activityBases;
    private int num;
    public void InitData(ActivityBase activityBase)
    {
        // The counter and the badge are reset here; RefreshReadIcon only turns the badge on and
        // adds to num.
        num = 0;
		activityBases = activityBase;
        RedIcon.gameObject.SetActive(false);
        id = activityBase.id;
        label.text = JsonManager.Instance.languageConfigure[activityBase.name];
        type = activityBase.type;
        RefreshReadIcon(activityBases);
    }
    public void RefreshReadIcon(ActivityBase activityBase)
    {
        if (type == 0)
        {
            if (ActivitySignUI.IsShowRedIcon())
            {
                this.RedIcon.gameObject.SetActive(true);
                num++;
            }
        }
        else if (type == 4)
        {
            LTAchieveCondition1 ltaCondition1 = activityBase as LTAchieveCondition1;
            for (int i = 0; i < ltaCondition1.assets.Count; i++)
            {
                // Mark is a bit set of claimed tiers, with bit i for tier i. Example: Mark 5
                // (binary 101) with three tiers whose thresholds Count meets leaves only tier 1,
                // so num is 1.
                if (((1 << i) & ltaCondition1.Mark) <= 0)//没有领取
                {
                    if (ltaCondition1.Count >= ltaCondition1.ConditionValue[i])//可以领取
                    {
                        this.RedIcon.gameObject.SetActive(true);
                        num++;
                    }
                }
            }
        }
        else if (type == 5)
        {
            LTAchieveCondition2 ltaCondition2 = activityBase as LTAchieveCondition2;
            for (int i = 0; i < ltaCondition2.assets.Count; i++)
            {
                if (((1 << i) & ltaCondition2.Mark) <= 0)//没有领取
                {
                    if (ltaCondition2.Count >= ltaCondition2.ConditionValue[i])//可以领取
                    {
                        this.RedIcon.gameObject.SetActive(true);
                        num++;
                    }
                }
            }
        }
        // The label is set even when num is 0 and the badge stays hidden.
        this.RedLabel.text = num.ToString();
    }
    public void SetMaskUI()
    {
        // Mark records the selected state alongside the btn2 sprite.
        Mark = true;
        BackGroundSpr.spriteName = "btn2";
    }
    public void SetDefalutUI()
    {
        Mark = false;
        BackGroundSpr.spriteName = "btn1";
    }

    public void onPressHandler()
    {
        // Does nothing unless the popup is open.
        if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
        {
           PopUpActivityUI ui= UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI;
           ui.CreateActivityItem(id);
        }
    }
}
