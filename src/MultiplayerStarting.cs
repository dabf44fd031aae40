/*
 * Plays the intro slide-in, then after two seconds creates the match bracket panel and hides
 * itself. Its Hide fades the panel out with the alpha tween.
 */
using PlayerIOClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerStarting : BaseUI
{
    public TweenPosition startTweenPos;
    public TweenAlpha startTweenAlpha;

    public override void Show()
    {
        startTweenPos.PlayForward();
        StartCoroutine(WaitShowMatchUI(2.0f));
    }

    public override void Hide()
    {
        startTweenAlpha.PlayForward();
    }

    IEnumerator WaitShowMatchUI(float waittimer)
    {
        yield return new WaitForSeconds(waittimer);
        UIManager.Instance.CreateUI("MultiplayerMatchUI");
        UIManager.Instance.Hide("MultiplayerStarting");

    }
}
