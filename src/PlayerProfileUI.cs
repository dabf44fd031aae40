/*
 * Player profile popup. Show resets the five recent-achievement slots, shows a loading object and
 * asks the current role's contest assets to load from the server. Only on success does it call
 * Init, which fills the avatar, level, experience bar, win statistics, coin icon position, tech
 * coefficients and country flag. It then calls GetAchievementInfo, which counts completed
 * achievements and puts the five most recently updated ones in the slots. On failure a warning is
 * queued and the loading object stays visible; two other handlers open the full achievement popup
 * and the cue shop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using PlayerIOClient;
public class PlayerProfileUI : PopUpMenuBaseUI
{
    public UILabel CurrNum;
    public UILabel MaxNum;
    /// <summary>
    /// 成就
    /// </summary>
    public UISprite AchievementIcon1;
    public UISprite AchievementIcon2;
    public UISprite AchievementIcon3;
    public UISprite AchievementIcon4;
    public UISprite AchievementIcon5;
    public UISprite AchievementIcon1L;
    public UISprite AchievementIcon2L;
    public UISprite AchievementIcon3L;
    public UISprite AchievementIcon4L;
    public UISprite AchievementIcon5L;
    /// <summary>
    /// 获得成就
    /// </summary>
    public UILabel AchievementGet;
    /// <summary>
    /// 总成就数
    /// </summary>
    public UILabel AchievementAll;
    /// <summary>
    /// 成就图标
    /// </summary>
    public UISprite AchievementIcon;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture HeadIcon;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel Level;
    /// <summary>
    /// 等级背景
    /// </summary>
    public UISprite LevelBG;
    /// <summary>
    /// 玩家昵称
    /// </summary>
    public UILabel Rolename;
    /// <summary>
    /// 成长条
    /// </summary>
    public UISprite expBar;
    /// <summary>
    /// 进度条数值
    /// </summary>
    public UILabel progressBarValue;
    /// <summary>
    /// 总获得金币
    /// </summary>
    public UILabel TotalWinning;
    /// <summary>
    /// 获胜场次
    /// </summary>
    public UILabel GamesWon;
    /// <summary>
    /// 胜率
    /// </summary>
    public UILabel WinPercentate;
    /// <summary>
    /// 最长连胜场次
    /// </summary>
    public UILabel WinStreak;
    /// <summary>
    /// 进球数
    /// </summary>
    public UILabel BallsPotted;
    /// <summary>
    /// 现金图标
    /// </summary>
    public Transform CoinsIcon;
    public UITexture CountryTexture;
    public UIAtlas Atlas1;
    public UIAtlas Atlas2;

    public GameObject ContestObj;
    public GameObject LoadingObj;
    #region Private Objects
    private string cueName = string.Empty;
    /// <summary>
    /// Achievement array set in GetAchievementInfo. getAchievementlist iterates this field, so it
    /// has to be assigned before that call.
    /// </summary>
    private PlayerIOClient.Achievement[] achievement;
    /// <summary>
    /// 段位表
    /// </summary>
    private List<RankConfigure> rankConfigure;
    /// <summary>
    /// 当前获得的成就数
    /// </summary>
    private int progress;
    /// <summary>
    /// 球杆表
    /// </summary>
    private CueConfigure cueConfigure;
    /// <summary>
    /// 遍历存储角标
    /// </summary>
    private int trophyIndex;
    /// <summary>
    /// 阈值
    /// </summary>
    private int trophyMaxNum;
    private int tempValue;
    /// <summary>
    /// 金币图标初始x坐标
    /// </summary>
    private float coinsIconBaseX = float.NaN;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float forceAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float aimAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float traceAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float spinAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float timesAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float expAddition;
    /// <summary>
    /// 技能系统增强系数
    /// </summary>
    private float chipAddition;
    #endregion
    public override void Show()
    {
        // Every slot's sprite name is reset before the asynchronous load, so a reopened profile
        // does not show the previous icons while loading.
        AchievementIcon1.spriteName = "Kkkkkkkkkk";
        AchievementIcon2.spriteName = "Kkkkkkkkkk";
        AchievementIcon3.spriteName = "Kkkkkkkkkk";
        AchievementIcon4.spriteName = "Kkkkkkkkkk";
        AchievementIcon5.spriteName = "Kkkkkkkkkk";
        this.UIName = "PlayerProfileUI";
        this.rankConfigure = JsonManager.Instance.rankConfigure;
        // ContestObj stays hidden and LoadingObj visible until the success callback runs. On
        // either failure path they are left this way.
        NGUITools.SetActive(ContestObj, false);
        NGUITools.SetActive(LoadingObj, true);

        try
        {
            // Load takes the server id and two callbacks. The profile is filled only in the
            // success callback, once contest values such as TotalWinnings and WinGames are
            // available to Init.
            PlayerDataManager.Instance.currRoledata.playerContestAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, () =>
            {
                Init();
                GetAchievementInfo();

                NGUITools.SetActive(ContestObj, true);
                NGUITools.SetActive(LoadingObj, false);

            }, (PlayerIOError value) =>
            {
                // The error callback and the catch below queue the same warning, built from
                // language entries 490 and 608. Its single button only hides WarnningUI; the
                // profile itself stays open.
                WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490], JsonManager.Instance.languageConfigure[608], () =>
                {
                    UIManager.Instance.Hide("WarnningUI");
                }));
            });
        }
        catch (Exception) {
            WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490], JsonManager.Instance.languageConfigure[608], () =>
            {
                UIManager.Instance.Hide("WarnningUI");
            }));
        }

        // base.Show runs whether or not the load could be started, so the popup appears at once
        // with the loading object.
        base.Show();
    }
    /// <summary>
    /// 获取成就信息
    /// </summary>
    private void GetAchievementInfo()
    {
        achievement = DataManager.Instance.Client.Achievements.MyAchievements;

        progress = 0;
        // Counts completed achievements other than the one with Id "fledging". For example, 12
        // entries with 4 completed, one of them fledging, give progress 3.
        for (int i = 0; i < achievement.Length; i++)
        {
            if (achievement[i].Completed && achievement[i].Id != "fledging")
            {
                progress += 1;
            }
        }
        CurrNum.text = progress.ToString();
        // The denominator is the array length minus one, so with 12 entries the header reads "3"
        // and "/11".
        MaxNum.text = "/" + (achievement.Length - 1).ToString();

        // NewList holds the completed non-fledging achievements. NewList1 keeps at most five of
        // them, chosen by LastUpdated.
        List<PlayerIOClient.Achievement> NewList = getAchievementlist(achievement);
        List<PlayerIOClient.Achievement> NewList1 = getAchievementlist2ByTime(NewList);
        for (int j = 0; j < NewList1.Count; j++)
        {
            // Each index j from 0 to 4 fills one slot pair. If the Id's last character is a digit,
            // the Id without it names the big icon and the digit names the L sprite. Otherwise the
            // whole Id names the icon and the L sprite keeps its current name.
            if (j == 0)
            {
                if (Regex.IsMatch(NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1), @"^\d+$"))
                {
                    AchievementIcon1.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length - 1);
                    AchievementIcon1L.spriteName = NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1);
                }
                else
                {
                    AchievementIcon1.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length);
                }
            }

            else if (j == 1)
            {
                if (Regex.IsMatch(NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1), @"^\d+$"))
                {
                    AchievementIcon2.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length - 1);
                    AchievementIcon2L.spriteName = NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1);
                }
                else
                {
                    AchievementIcon2.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length);
                }
            }
            else if (j == 2)
            {
                if (Regex.IsMatch(NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1), @"^\d+$"))
                {
                    AchievementIcon3.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length - 1);
                    AchievementIcon3L.spriteName = NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1);
                }
                else
                {
                    AchievementIcon3.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length);
                }
            }
            else if (j == 3)
            {
                if (Regex.IsMatch(NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1), @"^\d+$"))
                {
                    AchievementIcon4.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length - 1);
                    AchievementIcon4L.spriteName = NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1);
                }
                else
                {
                    AchievementIcon4.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length);
                }
            }
            else if (j == 4)
            {
                if (Regex.IsMatch(NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1), @"^\d+$"))
                {
                    AchievementIcon5.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length - 1);
                    AchievementIcon5L.spriteName = NewList1[j].Id.Substring(NewList1[j].Id.Length - 1, 1);
                }
                else
                {
                    AchievementIcon5.spriteName = NewList1[j].Id.Substring(0, NewList1[j].Id.Length);
                }
            }
        }
        //如果获得的成就小于五个执行下面
        if (NewList1.Count == 0)
        {
            AchievementIcon1.spriteName = "kkkkkkkkkkkk";
            AchievementIcon2.spriteName = "kkkkkkkkkkkk";
            AchievementIcon3.spriteName = "kkkkkkkkkkkk";
            AchievementIcon4.spriteName = "kkkkkkkkkkkk";
            AchievementIcon5.spriteName = "kkkkkkkkkkkk";
        }
        else if (NewList1.Count == 1)
        {
            AchievementIcon2.spriteName = "kkkkkkkkkkkk";
            AchievementIcon3.spriteName = "kkkkkkkkkkkk";
            AchievementIcon4.spriteName = "kkkkkkkkkkkk";
            AchievementIcon5.spriteName = "kkkkkkkkkkkk";
        }
        else if (NewList1.Count == 2)
        {
            AchievementIcon3.spriteName = "kkkkkkkkkkkk";
            AchievementIcon4.spriteName = "kkkkkkkkkkkk";
            AchievementIcon5.spriteName = "kkkkkkkkkkkk";
        }
        else if (NewList1.Count == 3)
        {
            AchievementIcon4.spriteName = "kkkkkkkkkkkk";
            AchievementIcon5.spriteName = "kkkkkkkkkkkk";
        }
        else if (NewList1.Count == 4)
        {
            AchievementIcon5.spriteName = "kkkkkkkkkkkk";
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // 异步加载头像
        PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, (Texture2D icon) =>
        {
            HeadIcon.mainTexture = icon;
        });

        Level.text = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
        Rolename.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
        // The bar shows progress within the current level: experience above GetExpByLevel(Level -
        // 1), divided by the span up to GetExpByLevel(Level). If those returned 1000 and 1500 and
        // Exp were 1200, fillAmount would be 200 / 500 = 0.4 and the label below would read
        // "200/500".
        expBar.fillAmount = (float)(PlayerDataManager.Instance.currRoledata.userbase.Exp - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1))
                            / (float)(MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level) - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1));

        progressBarValue.text = (PlayerDataManager.Instance.currRoledata.userbase.Exp - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1)).ToString() + "/"
                                + (MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level) - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1)).ToString();

        TotalWinning.text = MathHelper.Instance.Get888Comma888FormatString(PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalWinnings).ToString();

        // NaN marks that the icon's design x has not been captured yet. It is read once, on the
        // first Init, so later calls place the icon from that base instead of from an already
        // shifted position.
        if (float.IsNaN(coinsIconBaseX))
        {
            coinsIconBaseX = CoinsIcon.localPosition.x;
        }
        // The icon's x is the captured base scaled by screenRationToNormal, minus the label's
        // width, so a wider winnings label places the icon further left.
        CoinsIcon.localPosition = new Vector3(coinsIconBaseX * UIManager.screenRationToNormal - TotalWinning.width, CoinsIcon.localPosition.y, CoinsIcon.localPosition.z);

        GamesWon.text = PlayerDataManager.Instance.currRoledata.playerContestAssets.WinGames + " of " + PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalGames;
        // A zero win count shows "0%" directly, which also keeps a zero TotalGames out of the
        // division.
        if (PlayerDataManager.Instance.currRoledata.playerContestAssets.WinGames == 0)
        {
            WinPercentate.text = "0%";
        }
        else
        {
            // The ratio times 100 is formatted with the "00" custom format, which rounds to a
            // whole number, then parsed back to int. For example, 3 wins of 8 give 37.5, then
            // "38", then "38%".
            WinPercentate.text = int.Parse((((float)PlayerDataManager.Instance.currRoledata.playerContestAssets.WinGames / (float)PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalGames) * 100).ToString("00")) + "%";
        }

        WinStreak.text = PlayerDataManager.Instance.currRoledata.playerContestAssets.WinStreak.ToString();
        BallsPotted.text = PlayerDataManager.Instance.currRoledata.playerContestAssets.BallsPotted.ToString();

        InitTealent(PlayerDataManager.Instance.currRoledata.playerTechAssets);

        RefreshCountry();
    }
    /// <summary>
    /// 刷新国旗
    /// </summary>
    public void RefreshCountry()
    {
        // The flag is assigned only when countryIcon is set; otherwise the texture already on
        // CountryTexture stays.
        if (PlayerDataManager.Instance.currRoledata.userbase.countryIcon != null)
        {
            CountryTexture.mainTexture = PlayerDataManager.Instance.currRoledata.userbase.countryIcon;
        }
    }

    /// <summary>
    /// 初始化技能加成系数
    /// </summary>
    /// <param name="techAssets"></param>
    private void InitTealent(PlayerTechAssets techAssets)
    {
        // CalculateTechAddition fills the seven coefficient fields through ref parameters from the
        // player's tech assets.
        MathHelper.Instance.CalculateTechAddition(techAssets, ref forceAddition, ref aimAddition, ref traceAddition, ref spinAddition, ref timesAddition, ref expAddition, ref chipAddition);
    }
    
    /// <summary>
    /// 成就类型成就过滤，获得所有获得的成就
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private List<PlayerIOClient.Achievement> getAchievementlist(PlayerIOClient.Achievement[] a)
    {
        List<PlayerIOClient.Achievement> New = new List<PlayerIOClient.Achievement>();
        // Iterates the class field achievement, which GetAchievementInfo sets before calling this.
        // It applies the same rule as the count there (completed and Id not "fledging") and keeps
        // array order.
        for (int i = 0; i < achievement.Length; i++)
        {
            if (achievement[i].Completed && achievement[i].Id != "fledging")
            {
                New.Add(achievement[i]);
            }
        }

        return New;
    }
    /// <summary>
    /// 处于成就展示状态给玩家的最近的5个成就
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private List<PlayerIOClient.Achievement> getAchievementlist2ByTime(List<PlayerIOClient.Achievement> a)
    {
        // With five or fewer entries the same list object is returned in its original order, not
        // sorted by time.
        if (a.Count <= 5)
        {
            return a;
        }

        List<PlayerIOClient.Achievement> res = new List<PlayerIOClient.Achievement>();
        int remember = 0;
        // Selection by repeated maximum: each of five passes finds the entry with the largest
        // LastUpdated ticks, appends it and removes it from a, so res ends newest first. The
        // caller's list loses the five chosen entries. With equal ticks the earlier entry wins,
        // because the comparison is strict. For 7 entries, res gets the newest five and a keeps
        // the two oldest.
        for (int i = 0; i < 5; i++)
        {
            remember = 0;
            PlayerIOClient.Achievement an = a[0];
            for (int j = 1; j < a.Count; j++)
            {
                if (an.LastUpdated.Ticks < a[j].LastUpdated.Ticks)
                {
                    an = a[j];
                    remember = j;
                }
            }
            res.Add(an);
            a.Remove(an);
        }
        return res;
    }
    /// <summary>
    /// 成就GBC
    /// </summary>
    public void OnPressAchievementHandler()
    {
        // Opens the full achievement popup, whose Awake loads the achievements and builds its
        // lists.
        UIManager.Instance.CreateUI("PopUpAchievementUI");
    }

    /// <summary>
    /// dispose
    /// </summary>
    private void Destroy()
    {
        UIManager.Instance.DestroyUI("PlayerProfileUI");
    }

    /// <summary>
    /// 打开球杆
    /// </summary>
    public void OnPressOpenCuesUIHadler()
    {
        ShopCuesUI.IsFristPage = false;
        UIManager.Instance.CreateUI("ShopCuesUI");
    }
}
