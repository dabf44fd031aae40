/*
 * Fills one achievement row. Init takes a PlayerIOClient Achievement and derives four things from
 * it: the icon and level badge from its Id, the name from a language-table key in its Title, and
 * the description, progress and VIP points through AchievementManager. Both state overlays are
 * switched off first. Exactly one of them is then shown, with matching background and progress
 * sprites, so a reused row does not keep its previous state.
 */
using UnityEngine;
using System;
using PlayerIOClient;

public class AchievementItemComponentUI : BaseUI
{
    public UISprite BackGroundSpr;
    public string id;
    public UISprite icon;
    public UISprite LevelIcon;
    public UILabel Name;
    public UILabel Des;
    /// <summary>
    /// 完成
    /// </summary>
    public GameObject FinishObj;
    /// <summary>
    /// 没完成
    /// </summary>
    public GameObject NotFinishObj;

    public Achievement achievement;

    /// <summary>
    /// 成就进度条
    /// </summary>
    public UIProgressBar progressBar;
    /// <summary>
    /// 进度条数值
    /// </summary>
    public UILabel progressValue;
    /// <summary>
    /// VIP积分数值
    /// </summary>
    public UILabel VipPoint;


    public UISprite ProgressSpr;
    public UISprite FinishSpr;
    public UISprite NotFinishBG;
    public UISprite NotFinishIcon;
    public UILabel NotFinishLabel;
    public UILabel NotFinishValue;

    private int levelNumber;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="achievement"></param>
    public void Init(Achievement achievement)
    {
        FinishObj.SetActive(false);
        NotFinishObj.SetActive(false);

        this.achievement = achievement;
        id = achievement.Id;
        // Splits the Id into everything but its last character, and that last character. For an Id
        // such as "pot3" this gives "pot" and "3", so the icon becomes "pot" and the level badge
        // "3". If the last character is not a digit, the whole Id names the icon and the badge is
        // cleared.
        string id1 = id.Substring(0, id.Length - 1);
        string id2 = id.Substring(id.Length - 1, 1);
        if (int.TryParse(id2, out levelNumber))
        {
            icon.spriteName = id1;
            LevelIcon.spriteName = levelNumber.ToString();
        }
        else
        {
            icon.spriteName = id;
            LevelIcon.spriteName = string.Empty;
        }

        // Title may carry a suffix after "&". Only the part before the first "&" is parsed as the
        // integer key into languageConfigure, so "105&x" looks up entry 105.
        if (achievement.Title.Contains("&"))
        {
            string title=achievement.Title.Substring(0, achievement.Title.IndexOf("&"));
            Name.text = JsonManager.Instance.languageConfigure[int.Parse(title)];
        }
        else
        {
            Name.text = JsonManager.Instance.languageConfigure[int.Parse(achievement.Title)];
        }

        Des.text = AchievementManager.Instance.FormatLanguage(achievement.Description);
        progressBar.value = (float)achievement.ProgressRatio;
        progressValue.text = achievement.Progress + "/" + achievement.ProgressGoal;
        VipPoint.text = AchievementManager.Instance.GetVIPpoints(achievement.Description);
        if (!achievement.Completed)
        {
            // The overlay sprites are lifted 10 or 11 above the background's depth, so NGUI draws
            // them on top of it whatever depth the background has.
            NotFinishBG.depth = BackGroundSpr.depth + 10;
            NotFinishIcon.depth = BackGroundSpr.depth + 11;
            NotFinishLabel.depth = BackGroundSpr.depth + 10;
            NotFinishValue.depth = BackGroundSpr.depth + 11;

            NotFinishObj.SetActive(true);

            BackGroundSpr.spriteName = "bg_Not";
            ProgressSpr.spriteName = "Pro_Not";
        }
        else
        {
            // The completed mark is lifted above the background in the same way before it is
            // shown.
            FinishSpr.depth = BackGroundSpr.depth + 10;
            FinishObj.SetActive(true);
            BackGroundSpr.spriteName = "bg_finish";
            ProgressSpr.spriteName = "Pro_Fin";
        }

    }
}
