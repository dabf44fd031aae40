/*
 * Drives one row of the talent screen. RefreshTechnologyData loads the configuration for a slot
 * from 0 to 6 and reads the player's points for that slot. From those points it sets the level
 * label, four segmented progress bars, the reward icons and the cost of the next add. The add
 * button sends ReqAddTechPoint with the cost worked out in the last refresh, so a refresh must run
 * before the button is pressed. The remaining handlers open pop-ups or tips tied to the slot
 * index, and the cue handlers read the last progress bar to decide whether the cue is unlocked.
 */
using UnityEngine;

public class TechnologyComponentUI : BaseUI
{
    /// <summary>
    /// Configuration entry for the current slot; it is reloaded only when the slot index changes.
    /// </summary>
    private TechnologyConfigure configure;
    /// <summary>
    /// Points the player has put into this slot, read from the role's tech assets on each refresh;
    /// 60 or more counts as complete.
    /// </summary>
    private int points;
    /// <summary>
    /// Id of the slot's second-stage cue, copied from the configuration; TechnologyUI.RefreshCues
    /// matches unlocked cue ids against it.
    /// </summary>
    public int Cueid;
    public UIProgressBar[] progressBar;//4个进度条
    public UIProgressBar[] preProgressBar;//备用进度条
    public UISprite BackGroundSpr;
    public UILabel TitleLabel;
    public UILabel StageLabel;//等级
    public UILabel AddLabel;//增加点数

    public UISprite TechSpr; 
    public UISprite Box1Spr;
    public UISprite Box1MarkSpr;
    public UISprite Cue2Spr;
    public UISprite Cue2MarkSpr;
    public UISprite SkillSpr;
    public UISprite SkillMarkSpr;
    public UISprite Box2Spr;
    public UISprite Box2MarkSpr;//装饰边
    public UILabel NeedPointLabel;//需要点数
    public GameObject NeedObj;
    public GameObject CompleteTrans;


    public UIButton AddBtn;  //添加按钮
    public UIButton CueBtn;
    public UILabel AddBtnLabel;//添加按钮文字

    /// <summary>
    /// Points the next add will spend; set in RefreshTechnologyData and sent as-is by
    /// OnPressAddButtonHandler.
    /// </summary>
    private int NeedPoint;
    /// <summary>
    /// Starts at -1 so the first RefreshTechnologyData call, for any slot 0 to 6, always loads the
    /// configuration and icons.
    /// </summary>
    private int index = -1;   //天赋加点位置（刷新界面）

    /// <summary>
    /// Each mark sprite gets the same sprite name as its real icon, so SetIconShow can switch
    /// between them by visibility alone. Box1Spr's name is restored from the configuration only
    /// here, so the "box2" name set by SetIconShow stays until the slot index changes.
    /// </summary>
    private void RefreshLabelAndIcon()
    {
        TitleLabel.text = JsonManager.Instance.languageConfigure[configure.Name];
        
        TechSpr.spriteName = configure.Icon;
        Box1Spr.spriteName = configure.Box1Icon;
        Box1MarkSpr.spriteName = configure.Box1Icon;
        Cue2Spr.spriteName = configure.Cue2Icon;
        Cue2MarkSpr.spriteName = configure.Cue2Icon;
        SkillSpr.spriteName = configure.SkillIcon;
        SkillMarkSpr.spriteName = configure.SkillIcon;
        Box2Spr.spriteName = configure.Box2Icon;
        Box2MarkSpr.spriteName = configure.Box2Icon;
        AddBtnLabel.text = JsonManager.Instance.languageConfigure[129] + " 1";
    }

    public void Refreh2()
    {
        int TotalPoints = 0;
        RoleTechAssets temp=PlayerDataManager.Instance.currRoledata.playerTechAssets;
        if (index == 0)
        {
            TotalPoints = temp.MaxForce;
        }
        else if (index == 1)
        {
            TotalPoints = temp.MaxAim;
        }
        else if (index == 2)
        {
            TotalPoints = temp.MaxSpin;
        }
        else if (index == 3)
        {
            TotalPoints = temp.MaxTrace;
        }
        else if (index == 4)
        {
            TotalPoints = temp.MaxTime;
        }
        else if (index == 5)
        {
            TotalPoints = temp.MaxExp;
        }
        else if (index == 6)
        {
            TotalPoints = temp.MaxCoins;
        }
    }

    //刷新天赋数据   位置index 从0到6
    public void RefreshTechnologyData(int index)
    {
        // When the slot is unchanged the configuration, Cueid and icons are kept and only
        // point-based state is recomputed.
        if (index != this.index)
        {
            this.index = index;
            configure = JsonManager.Instance.technologyConfigure[index];
            Cueid = configure.Cue2;
            RefreshLabelAndIcon();
        }
        RoleTechAssets temp=PlayerDataManager.Instance.currRoledata.playerTechAssets;
        // Slots map to stats in a fixed order: 0 Force, 1 Aim, 2 Spin, 3 Trace, 4 Time, 5 Exp, 6
        // Coins; any other index leaves points at its previous value.
        if (index==0)
        {
            points = temp.Force;
        }
        else if (index==1)
        {
            points = temp.Aim;
        }
        else if (index==2)
        {
            points = temp.Spin;
        }
        else if (index==3)
        {
            points = temp.Trace;
        }
        else if (index==4)
        {
            points = temp.Time;
        }
        else if (index==5)
        {
            points = temp.Exp;
        }
        else if (index==6)
        {
            points = temp.Coins;
        }
        AddLabel.text = JsonManager.Instance.languageConfigure[510] + " +1";
        // The label shows the computed level plus one, so a computed level of 0 reads as stage 1.
        StageLabel.text = JsonManager.Instance.languageConfigure[510] + " " + (MathHelper.Instance.CalculateTechLevel(configure, points) + 1);
        int CurrentLevel = MathHelper.Instance.CalculateTechLevel(configure, points);
        // At 60 points the slot is complete: the add button is hidden and the completion marker
        // shown instead.
        if (points >= 60)
        {
            NGUITools.SetActive(AddBtn.gameObject, false);
            NGUITools.SetActive(CompleteTrans, true);
        }
        else
        {
            NGUITools.SetActive(AddBtn.gameObject, true);
            NGUITools.SetActive(CompleteTrans, false);
        }
        SetIconShow();

        SetProgressBar(progressBar, points);
        Refreh2();

        // Cost of the next add is 1 point at level 0. Otherwise it is the gap between this level's
        // and the previous level's NeedPoints entries, cut so the total does not pass 60. For
        // example, with 58 points and a gap of 4, the cost becomes 60 - 58 = 2. From level 19 up
        // the cost label is hidden.
        if (CurrentLevel < 1) //0级
        {
            NeedPoint = 1;
            NeedPointLabel.text = JsonManager.Instance.languageConfigure[609] + " : " + NeedPoint;
        }
        else if (CurrentLevel < 19)
        {
            NeedPoint = configure.NeedPoints[CurrentLevel] - configure.NeedPoints[CurrentLevel - 1];
            if ((points + NeedPoint) > 60)
            {
                int a = 60 - points;
                NeedPointLabel.text = JsonManager.Instance.languageConfigure[609] + " : " + a;
                NeedPoint = a;
            }
            else
            {
                NeedPoint = configure.NeedPoints[CurrentLevel] - configure.NeedPoints[CurrentLevel - 1];
                NeedPointLabel.text = JsonManager.Instance.languageConfigure[609] + " : " + NeedPoint;
            }
        }
        else
        {
            NGUITools.SetActive(NeedObj, false);
        }
        // The add button is enabled only when the unspent points (Last) cover the cost.
        if (PlayerDataManager.Instance.currRoledata.playerTechAssets.Last < NeedPoint)
        {
            AddBtn.isEnabled = false;
        }
        else
        {
            AddBtn.isEnabled = true;
        } 
    }

    //设置进度条显示
    public void SetProgressBar(UIProgressBar[] progress, int p)
    {
        // Splits 0–60 points into four bars covering 0–12, 12–24, 24–40 and 40–60. A passed
        // segment reads 1 and the current one gets its share. With p = 30 the bars read 1, 1,
        // (30-24)/16 = 0.375 and (30-40)/20 = -0.5, so bars not yet reached get zero or a negative
        // value. The array needs at least four entries.
        if (p >= 12)
        {
            progress[0].value = 1;
        }
        else
        {
            progress[0].value = (float)p / 12;
        }
        if (p >= 24)
        {
            progress[1].value = 1;
        }
        else
        {
            progress[1].value = (float)(p - 12) / 12;
        }
        if (p >= 40)
        {
            progress[2].value = 1;
        }
        else
        {
            progress[2].value = (float)(p - 24) / 16;
        }
        if (p >= 60)
        {
            progress[3].value = 1;
        }
        else
        {
            progress[3].value = (float)(p - 40) / 20;
        }
    }

    //天赋按钮注册(详细信息界面)
    public void OnpressTechBtnHandler()
    {
        UIManager.Instance.CreateUI("PopUpTechnologyAddUI");
        (UIManager.Instance.GetUI("PopUpTechnologyAddUI") as PopUpTechnologyAddUI).init(index);
    }

    //增加按钮注册
    public void OnPressAddButtonHandler()
    {
        // The request carries the slot index and the NeedPoint cached by the last
        // RefreshTechnologyData call, not a fresh calculation.
        AudioManager.Instance.PlaySound(3, -1f);
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqAddTechPoint(index, NeedPoint));
    }

    //第一阶段球杆按钮注册
    public void OnPressCue1ButtonHandler()
    {
        // progressBar[3] reaches 1 only at 60 points, so the cue details open only for a completed
        // slot.
        if (progressBar[3].value == 1)
        {
            UIManager.Instance.CreateUI("PopUpTechnologyCueInfoUI");
            (UIManager.Instance.GetUI("PopUpTechnologyCueInfoUI") as PopUpTechnologyCueInfoUI).OnPressCuesInfoUI(JsonManager.Instance.technologyConfigure[index].Cue2, index);
        }
    }

    //第二阶段球杆按钮注册
    public void OnPressCue2ButtonHandler(int cueid)
    {
        // The pop-up is placed at the cue button's x plus this row's x, at a fixed y of 214.
        UIManager.Instance.CreateUI("PopUpTechnologyCueInfoUI");
        (UIManager.Instance.GetUI("PopUpTechnologyCueInfoUI") as PopUpTechnologyCueInfoUI).Init(JsonManager.Instance.technologyConfigure[index].Cue2, index);
        (UIManager.Instance.GetUI("PopUpTechnologyCueInfoUI") as PopUpTechnologyCueInfoUI).GetCues(new Vector3(CueBtn.transform.localPosition.x + transform.localPosition.x, 214, 0));
    }

    //第三阶段技能按钮注册
    public void OnPressSkillButtonHandler()
    {
        UIManager.Instance.CreateUI("PopUpTechnologySkillInfoUI");
        (UIManager.Instance.GetUI("PopUpTechnologySkillInfoUI") as PopUpTechnologySkillInfoUI).init(index);
    }

    //第四阶段宝箱按钮注册
    public void OnPressBox1ButtonHandler()
    {
        // The tip is created under the box icon's parent and opens downward.
        UIManager.Instance.CreateUI("ItemTipsUI", Box1Spr.transform.parent, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(619, ItemTipsMode.DOWN);
    }

    //第五阶段宝箱按钮注册
    public void OnPressBox2ButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Box2Spr.transform.parent, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(620, ItemTipsMode.DOWN);
    }

    //球杆按钮注册
    public void OnPressCueHandler()
    {
        // Complement of OnPressCue1ButtonHandler: the tip shows only while the last bar is below
        // 1, that is before 60 points.
        if (progressBar[3].value != 1)
        { 
            UIManager.Instance.CreateUI("ItemTipsUI", CueBtn.transform, true);
            (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(653, ItemTipsMode.DOWN);
        }
    }

    //当前阶段按钮注册
    public void OnPressCurrentStageButtonHandler()
    {
        // The tip is created under the stage label, opens upward and is shifted right by half the
        // label's width.
        UIManager.Instance.CreateUI("ItemTipsUI", StageLabel.transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(625, ItemTipsMode.UP);
        ((UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).transform).localPosition = new Vector3(StageLabel.width / 2, 0, 0);
    }

    //根据等级显示不同的icon
    public void SetIconShow()
    {
        // Bands by displayed level (computed level plus one) match TechnologyUI's stage labels.
        // Below 6 all four rewards show as marks. 6–9 reveals Box1 with sprite "box2", 10–14 adds
        // the skill, and 15–19 adds Box2, also as "box2". At 20 and up the cue is revealed as
        // well. For example, a computed level of 11 gives 12 and takes the 10–14 branch.
        if(MathHelper.Instance.CalculateTechLevel(configure, points) + 1<6)
        {
            ShowIcon();
            NGUITools.SetActive(Box1MarkSpr.gameObject, true);
            NGUITools.SetActive(SkillMarkSpr.gameObject, true);
            NGUITools.SetActive(Box2MarkSpr.gameObject, true);
            NGUITools.SetActive(Cue2MarkSpr.gameObject, true);
        }
        else if (MathHelper.Instance.CalculateTechLevel(configure, points) + 1 >= 6 && MathHelper.Instance.CalculateTechLevel(configure, points) + 1 < 10)
        {
            ShowIcon();
            NGUITools.SetActive(Box1Spr.gameObject, true);
            Box1Spr.spriteName = "box2";
            NGUITools.SetActive(SkillMarkSpr.gameObject, true);
            NGUITools.SetActive(Box2MarkSpr.gameObject, true);
            NGUITools.SetActive(Cue2MarkSpr.gameObject, true);
        }
        else if (MathHelper.Instance.CalculateTechLevel(configure, points) + 1 >= 10 && MathHelper.Instance.CalculateTechLevel(configure, points) + 1 < 15)
        {
            ShowIcon();
            NGUITools.SetActive(Box1Spr.gameObject, true);
            Box1Spr.spriteName = "box2";
            NGUITools.SetActive(SkillSpr.gameObject, true);
            NGUITools.SetActive(Box2MarkSpr.gameObject, true);
            NGUITools.SetActive(Cue2MarkSpr.gameObject, true);
        }
        else if (MathHelper.Instance.CalculateTechLevel(configure, points) + 1 >= 15 && MathHelper.Instance.CalculateTechLevel(configure, points) + 1 < 20)
        {
            ShowIcon();
            NGUITools.SetActive(Box1Spr.gameObject, true);
            NGUITools.SetActive(SkillSpr.gameObject, true);
            Box1Spr.spriteName = "box2";
            NGUITools.SetActive(Box2Spr.gameObject, true);
            Box2Spr.spriteName = "box2";
            NGUITools.SetActive(Cue2MarkSpr.gameObject, true);
        }
        else if (MathHelper.Instance.CalculateTechLevel(configure, points) + 1 >= 20)
        {
            ShowIcon();
            NGUITools.SetActive(Box1Spr.gameObject, true);
            Box1Spr.spriteName = "box2";
            NGUITools.SetActive(SkillSpr.gameObject, true);
            NGUITools.SetActive(Box2Spr.gameObject, true);
            Box2Spr.spriteName = "box2";
            NGUITools.SetActive(Cue2Spr.gameObject, true);
        }
    }



    //所有icon都不展示
    public void ShowIcon()
    {
        // Hides all eight icon sprites, real and mark, so each SetIconShow branch starts from
        // nothing and enables only its own set.
        NGUITools.SetActive(Box1Spr.gameObject, false);
        NGUITools.SetActive(SkillSpr.gameObject, false);
        NGUITools.SetActive(Box2Spr.gameObject, false);
        NGUITools.SetActive(Cue2Spr.gameObject, false);
        NGUITools.SetActive(Box1MarkSpr.gameObject, false);
        NGUITools.SetActive(SkillMarkSpr.gameObject, false);
        NGUITools.SetActive(Box2MarkSpr.gameObject, false);
        NGUITools.SetActive(Cue2MarkSpr.gameObject, false);
    }
}
