/*
 * Shows the small top-left tips of a match: the combo count, the break number and a win banner.
 * The static methods create the UI under UIManager.LeftTop when it is absent and then call the
 * private instance method. Combo and break nodes hide themselves two seconds after showing, while
 * the win node stays up until the next Show. ThisTurnShownCombo is static, set when a combo is
 * shown and cleared by Show.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 竞技场小提示UI
/// </summary>
public class GameTips2UI : BaseUI
{
    //连击提示===================
    public GameObject ComboNode;

    public GameObject BreakNode;

	public GameObject YouWinNode;

    /// <summary>
    /// 连击文本
    /// </summary>
    public UILabel ComboLabel;

    public UILabel BreakLabel;

    WaitForSeconds WaitForSeconds;

	public static bool ThisTurnShownCombo = false;

	public UISprite ComboIcon;

    /// <summary>
    /// 显示函数
    /// </summary>
    public override void Show()
    {
		this.YouWinNode.SetActive(false);
        NGUITools.SetActive(ComboNode, false);
        NGUITools.SetActive(BreakNode, false);
        ThisTurnShownCombo = false;
    }

    //等待UI消失
    IEnumerator WaitForHideGameObject(GameObject obj, TweenPosition posTweens)
    {
        yield return WaitForSeconds;
        posTweens.SetEndToCurrentValue();
        posTweens.PlayReverse();
        yield return WaitForSeconds;
        NGUITools.SetActive(obj, false);
    }

    /// <summary>
    /// Plain two-second timer used by both combo and break; a second call before it ends starts
    /// another coroutine, and the earlier one still hides the node at its own two-second mark.
    /// </summary>
    IEnumerator WaitForHideGameObject(GameObject obj)
    {
        yield return new WaitForSeconds(2);
        NGUITools.SetActive(obj, false);
    }


    /// <summary>
    /// 显示连击数
    /// </summary>
    void showCombo(int comboNum)
    {

		// Icon tier by count: up to 3 is "Cool", 4 to 6 "Great", above 6 "Awesome", so a combo of
		// 5 shows "Great".
		if (comboNum <= 3)
		{
			this.ComboIcon.spriteName = "Cool";
		}
		else if (comboNum > 3 && comboNum <= 6)
		{
			this.ComboIcon.spriteName = "Great";
		}
		else
		{
			this.ComboIcon.spriteName = "Awesome";
		}

        AudioManager.Instance.PlaySound(18);

		ThisTurnShownCombo = true;
        ComboLabel.text = comboNum.ToString();
        NGUITools.SetActive(ComboNode, true);
		this.StartCoroutine(this.WaitForHideGameObject(this.ComboNode));
       
    }

    
    void showBreak(int breakNum)
    {
        // The break number is also spoken through AudioManager's number voice.
        AudioManager.Instance.PlayNumberVoice(breakNum);
        BreakLabel.text = breakNum.ToString();
        NGUITools.SetActive(BreakNode, true);
        StartCoroutine(WaitForHideGameObject(BreakNode));
    }

	public static void ShowCombo(int comboNum)
    {
        if (!UIManager.Instance.ContainsUI("GameTips2UI"))
        {
			UIManager.Instance.CreateUI("GameTips2UI", UIManager.Instance.LeftTop);
        }

        (UIManager.Instance.GetUI("GameTips2UI") as GameTips2UI).showCombo(comboNum);
    }

    public static void ShowBreak(int breakNum)
    {
        if (!UIManager.Instance.ContainsUI("GameTips2UI"))
        {
			UIManager.Instance.CreateUI("GameTips2UI", UIManager.Instance.LeftTop);
        }

        (UIManager.Instance.GetUI("GameTips2UI") as GameTips2UI).showBreak(breakNum);
    }
	
	public void ComboEffect()
	{
        if (UIManager.Instance.ContainsUI("BattleEndUI"))
            return;
	}

	public static void ShowYouWin()
	{
		if (!UIManager.Instance.ContainsUI("GameTips2UI"))
		{
			UIManager.Instance.CreateUI("GameTips2UI", UIManager.Instance.LeftTop);
		}

		(UIManager.Instance.GetUI("GameTips2UI") as GameTips2UI).YouWin();
	}

	/// <summary>
	/// Only activates the node after the sound; nothing here hides it again.
	/// </summary>
	private void YouWin()
	{
        UnityEngine.Debug.Log("--------0");
        AudioManager.Instance.PlaySound(30);
        UnityEngine.Debug.Log("--------2");
		this.YouWinNode.SetActive(true);
	}



}
