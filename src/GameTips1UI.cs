/*
 * Shows the large centre tips of a match: the round number, a turn prompt with sound and optional
 * vibration, and which of two groups the player has. The static methods create the UI through
 * UIManager on first use and then call the private instance method, which activates a node, fades
 * it in with TweenAlpha and starts a coroutine that fades it back out and deactivates it. Show
 * simply hides all four nodes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 竞技场大提示UI
/// </summary>
public class GameTips1UI : BaseUI
{
    //第X局提示===================
    public GameObject RoundNode;

    /// <summary>
    /// 局数文本
    /// </summary>
    public UILabel RoundLabel;
    //===========================
    //你的回合===================
    public GameObject YourTurnNode;
    //===========================
    //MyInfo1====================
    public GameObject YouAre1Node;
    //===========================
    //MyInfo2====================
    public GameObject YouAre2Node;
    //===========================

    public TweenAlpha RoundTextureTweenAlpha;
    public TweenAlpha RoundLabelTweenAlpha;
    public TweenAlpha YourTurnTweenAlpha;
    public TweenAlpha YouAre1TweenAlpha;
    public TweenAlpha YouAre2TweenAlpha;

    /// <summary>
    /// 显示函数
    /// </summary>
    public override void Show()
    {
        NGUITools.SetActive(RoundNode, false);
        NGUITools.SetActive(YourTurnNode, false);
        NGUITools.SetActive(YouAre1Node, false);
        NGUITools.SetActive(YouAre2Node, false);
    }

    //等待UI消失
    IEnumerator WaitForHideGameObject(GameObject obj, params TweenAlpha[] alphaTweens)
    {
        // Only the first tween is polled; the others are reversed alongside it and expected to
        // finish with it. The coroutine waits for the fade-in to reach 1, reverses all tweens,
        // then waits for 0 before hiding the node.
        while (alphaTweens[0].value < 1)
        {
            yield return null;
        }
        for (int i = 0; i < alphaTweens.Length; i++)
        {
            alphaTweens[i].PlayReverse();
        }
        while (alphaTweens[0].value > 0)
        {
            yield return null;
        }
        NGUITools.SetActive(obj, false);
    }

    /// <summary>
    /// 显示是第几局
    /// </summary>
    void showRound(int round)
    {
        NGUITools.SetActive(RoundNode, true);
        RoundLabel.text = round.ToString();
        
        // Resetting first lets a repeated call restart the fade from the beginning.
        RoundTextureTweenAlpha.ResetToBeginning();
        RoundTextureTweenAlpha.PlayForward();
        RoundLabelTweenAlpha.ResetToBeginning();
        RoundLabelTweenAlpha.PlayForward();
        StartCoroutine(WaitForHideGameObject(RoundNode, RoundTextureTweenAlpha, RoundLabelTweenAlpha));
    }

    /// <summary>
    /// 显示是你回合
    /// </summary>
    void showYourTurn()
    {
        AudioManager.Instance.PlaySound(15);
        NGUITools.SetActive(YourTurnNode, true);
        YourTurnTweenAlpha.ResetToBeginning();
        YourTurnTweenAlpha.PlayForward();

        StartCoroutine(WaitForHideGameObject(YourTurnNode, YourTurnTweenAlpha));

        // PlayerPrefs.GetInt returns 0 for a missing key, so vibration stays off until
        // enableVibrate is stored as 1.
        if (PlayerPrefs.GetInt("enableVibrate") == 1)
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// 显示你是第1，2组
    /// </summary>
    void showYouAre(bool isStripe)
    {
        // isStripe true selects YouAre1Node, false YouAre2Node; the tween is set back to its from
        // value before playing.
        if (isStripe)
        {
            NGUITools.SetActive(YouAre1Node, true);
            YouAre1TweenAlpha.value = YouAre1TweenAlpha.from;
            YouAre1TweenAlpha.PlayForward();
            StartCoroutine(WaitForHideGameObject(YouAre1Node, YouAre1TweenAlpha));
        }
        else
        {
            NGUITools.SetActive(YouAre2Node, true);
            YouAre2TweenAlpha.value = YouAre2TweenAlpha.from;
            YouAre2TweenAlpha.PlayForward();
            StartCoroutine(WaitForHideGameObject(YouAre2Node, YouAre2TweenAlpha));
        }
    }


    /// <summary>
    /// 静态显示局数
    /// </summary>
    public static void ShowRound(int round)
    {
        // Creates the tips UI on demand, so callers need no instance; the static ShowYourTurn and
        // ShowYouAre do the same.
        if (!UIManager.Instance.ContainsUI("GameTips1UI"))
        {
            UIManager.Instance.CreateUI("GameTips1UI");
        }

        (UIManager.Instance.GetUI("GameTips1UI") as GameTips1UI).showRound(round);
    }

    /// <summary>
    /// 静态显示你的回合
    /// </summary>
    public static void ShowYourTurn()
    {
        if (!UIManager.Instance.ContainsUI("GameTips1UI"))
        {
            UIManager.Instance.CreateUI("GameTips1UI");
        }

        (UIManager.Instance.GetUI("GameTips1UI") as GameTips1UI).showYourTurn();
    }

    /// <summary>
    /// 静态显示你的一二组
    /// </summary>
    public static void ShowYouAre(bool isStripe)
    {
        if (!UIManager.Instance.ContainsUI("GameTips1UI"))
        {
            UIManager.Instance.CreateUI("GameTips1UI");
        }

        (UIManager.Instance.GetUI("GameTips1UI") as GameTips1UI).showYouAre(isStripe);
    }
}
