/*
 * Slides in a text banner set by InitData and hides it three seconds later through a coroutine.
 * PlayHideOutFinished then removes it through UIManager.
 */
using System.Collections;
using UnityEngine;
public class CuesChangeInfoUI : BaseUI {
    
    public TweenPosition ShowIn;
    public TweenPosition HideOut;

    public UILabel Des = null;

    public override void Show()
    {
        base.Show();
        ShowIn.PlayForward();
        StartCoroutine("WaitHide");
    }

    public override void Hide()
    {
        base.Hide();
        HideOut.PlayForward();
    }

    IEnumerator WaitHide()
    {
        yield return new WaitForSeconds(3);
        Hide();
    }

    public void InitData(string data)
    {
        Des.text = data;
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("CuesChangeInfoUI");
    }

}
