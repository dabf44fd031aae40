/*
 * Short-lived text popup. InitData sets the label and restores unit scale, and Show starts a
 * five-second WaitHide coroutine. PlayHideOutFinished destroys the popup through UIManager by its
 * registered name.
 */
using UnityEngine;
using System.Collections;

public class PopUPInfo : BaseUI
{
    public TweenPosition HideOut;
    public TweenAlpha hideAlpha;
    public TweenAlpha labelAlpha;

    public Transform myTF;

    public UILabel myLabel;
    public override void Show()
    {
        StartCoroutine(WaitHide(5.0f));
        
    }

    IEnumerator WaitHide(float timer)
    {
        yield return new WaitForSeconds(timer);
        
    }
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUPInfo");      
    }

    public void InitData(string info)
    {
        myLabel.text = info;
        myTF.localScale = Vector3.one;
    }
}
