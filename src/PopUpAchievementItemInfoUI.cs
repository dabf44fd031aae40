/*
 * Detail popup for one achievement. Init receives the achievement together with the icon sprite
 * and level text, both already worked out by the caller. It fills the VIP points after " X ", the
 * formatted description and the progress. It also raises its panel depth to 100 above
 * PopUpMenuBaseUI.Counts, so the panel draws over panels with lower depth. The cancel handler
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerIOClient;

public class PopUpAchievementItemInfoUI : BaseUI
{
    public UISprite icon;
    public UILabel des;
    public UISprite vipIcon;
    public UIProgressBar progressBar;
    public UILabel prigressValue;
    public UILabel vipPointValue;
    public UILabel Level;
    public void OnPressCancelButtonHandler()
    {
        UIManager.Instance.DestroyUI("PopUpAchievementItemInfoUI");
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="achievement"></param>
    public void Init(Achievement achievement, string spriteName,string level)
    {
        icon.spriteName = spriteName;
        Level.text = level;
        vipPointValue.text = " X " + AchievementManager.Instance.GetVIPpoints(achievement.Description);

        des.text = AchievementManager.Instance.FormatLanguage(achievement.Description);
        progressBar.value = (float)achievement.ProgressRatio;
        prigressValue.text = achievement.Progress + "/" + achievement.ProgressGoal;
        gameObject.GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;
    }
}
