/*
 * Shows the level-up rewards read from the static fields, then one at a time the rooms from the
 * 8-ball and snooker configs that unlock at the new level. Finally it destroys itself and calls
 * BattleEndUI.ads. Show runs this sequence once per instance through the start flag, and IsShowUI
 * stays true until PlayHideOutFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpLevelUpUI : BaseUI
{

    #region Public Method
    public Animator Ani;
    public GameObject coins;
    public GameObject Effect;
    public GameObject effect2;
    public GameObject effect3;
    /// <summary>
    /// Init and Openroom read these static values. Level is reset to 0 at the end of the sequence,
    /// and the reward amounts are zeroed in OnPressCloseHandler.
    /// </summary>
    public static int Level;
    public static int Cash;
    public static int SkillPoint;
    public static int VipPoint;
    public static int Coins;
    public static bool IsShowUI = false;
    bool start = false;
    public UILabel VipPoints;
    public UILabel TechPoints;
    public UILabel CashLabel;
    public UILabel CoinsLabel;
    public UILabel LevelLabel;
    public GameObject reward;
    public GameObject unlockedmessage;
    public TweenPosition showin;
    public UILabel top;
    public UILabel mid;
    public UILabel sup;

    public UILabel currlevel;
    public UILabel nextlevel;

    List<SingleRoomUIInfoConfigure> dd;
    System.DateTime createUITime;

    int mark=-1;
    public void Init()
    {
        VipPoints.text = "+" + VipPoint;
        TechPoints.text = "+" + SkillPoint;
        CashLabel.text = "+" + Cash;
        CoinsLabel.text = "+" + Coins;
        LevelLabel.text = Level.ToString();

        // The previous level is shown as Level minus one, so level 7 shows 6 to 7.
        currlevel.text = (Level - 1).ToString();
        nextlevel.text = Level.ToString();
    }

    public override void Show()
    {
       

        IsShowUI = true;
        if (!start)
        {
            start = true;
            NGUITools.SetActive(unlockedmessage, false);
            NGUITools.SetActive(reward, true);
            
            Ani.enabled = false;
            Init();
            LogHelper.Instance.Log("show");
            showin.PlayForward();
            FacebookHandler.Instance.AlikeLog("level", PlayerDataManager.Instance.currRoledata.userbase.Level);
            AudioManager.Instance.PlaySound(eAudioNameType.UILevel);//播放升级音效
            // Unlocked rooms are gathered before the coroutine starts, and the coroutine only
            // reads this list.
            dd = Openroom();
            StartCoroutine(one());
        }
    }

    /// <summary>
    /// Each panel slides in and stays about three seconds before sliding out. With no unlocked
    /// rooms the popup closes after five seconds, with one room after eleven, and with two after
    /// seventeen. The second room appears only when exactly two match.
    /// </summary>
    IEnumerator one()
    {

       

        yield return new WaitForSeconds(3);
        showin.PlayReverse();
        
        

        if (dd.Count > 0)
        {
            yield return new WaitForSeconds(3);
            NGUITools.SetActive(unlockedmessage, true);
            NGUITools.SetActive(reward, false);
            top.text = JsonManager.Instance.languageConfigure[776];
            mid.text = dd[0].UIBg;
            sup.text = JsonManager.Instance.languageConfigure[72] + " : " + MathHelper.Instance.Get888Comma888FormatString(dd[0].Entryfee).ToString();
            // Places the coin icon just after the fee label by adding the label's width to the x
            // position.
            coins.transform.localPosition = new Vector3(sup.transform.position.x + sup.width, coins.transform.localPosition.y, coins.transform.localPosition.z);
            showin.PlayForward();

            yield return new WaitForSeconds(3);
            showin.PlayReverse();

            if (dd.Count == 2)
            {
                yield return new WaitForSeconds(3);
                mid.text = dd[1].UIBg;
                sup.text = JsonManager.Instance.languageConfigure[72] + " : " + MathHelper.Instance.Get888Comma888FormatString(dd[1].Entryfee).ToString();
                coins.transform.localPosition = new Vector3(sup.transform.position.x + sup.width, coins.transform.localPosition.y, coins.transform.localPosition.z);
                showin.PlayForward();

                yield return new WaitForSeconds(3);
                showin.PlayReverse();

            }
        }
        
        yield return new WaitForSeconds(2);
        // Level is cleared before destruction, and BattleEndUI is expected to be open for the ads
        // call.
        Level=0;
        PlayHideOutFinished();
        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).ads();
    }

    public override void Hide()
    {
        LogHelper.Instance.Log("hide");
        showin.PlayForward();
    }

    public void PlayHideOutFinished()
    {
        // Clears IsShowUI before deactivating and destroying the popup, so anything checking it
        // sees the popup as gone.
        IsShowUI = false;
        gameObject.SetActive(false);
        LogHelper.Instance.Log("hideoutfinish");
        UIManager.Instance.DestroyUI("PopUpLevelUpUI");
    }

    public void OnPressCloseHandler()
    {
        Ani.enabled = false;
        Effect.SetActive(false);
        // Zeroes the static reward amounts but not Level.
        Coins = 0;
        Cash = 0;
        VipPoint = 0;
        SkillPoint = 0;
        UIManager.Instance.Hide("PopUpLevelUpUI");
    }
    public void SetAniPlay()
    {
        Ani.enabled = true;
    }



    public void IsOpenUnlockUI()
    {
        // Opens the unlock popup only if some cue or stage unlocks at Level, and passes that level
        // to it.
        if (MathHelper.Instance.findCuesWithLevel(Level).Count > 0 || MathHelper.Instance.FindStageWithLevel(Level).Count > 0)//如果条件成立就进入解锁界面
        {
            UIManager.Instance.CreateUI("PopUpUnlockCues");
            PopUpUnlockCues unlockUI = UIManager.Instance.GetUI("PopUpUnlockCues") as PopUpUnlockCues;
            unlockUI.GetCuesData(Level);//解锁的杆放到解锁屏幕里面
        }
    }

    public List<SingleRoomUIInfoConfigure> Openroom()
    {
        List<SingleRoomUIInfoConfigure> temp = new List<SingleRoomUIInfoConfigure>();
        List<SingleRoomUIInfoConfigure> tp8 = JsonManager.Instance.singleRoomConfigure8Ball;
        List<SingleRoomUIInfoConfigure> tps = JsonManager.Instance.singleRoomConfigureSnooker;

        // Walks both room lists with one index bounded by the 8-ball list, so the snooker list
        // needs at least as many entries. At each index, 8-ball matches are added before snooker
        // matches.
        for (int i = 0; i < tp8.Count;i++ )
        {
            if (tp8[i].Level == Level)
            {
                temp.Add(tp8[i]);
            }

            if (tps[i].Level == Level)
            {
                temp.Add(tps[i]);
            }
        }

        return temp;
    }

    #endregion
}
