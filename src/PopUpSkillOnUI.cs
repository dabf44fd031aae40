/*
 * Shows skill notifications one at a time from a static queue of skill indexes. AddPopUpSkillUI
 * appends an index and creates the popup only if none exists yet. init shows the entry at the head
 * of the queue and starts Logic, which waits four seconds, removes that entry, and then either
 * shows the next one or destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpSkillOnUI : BaseUI
{
    public UISprite SkillIcon;

    public UILabel SkillName;

    public static List<int> SkillPopList = new List<int>();

    public TweenPosition ShowIn;

    public TweenAlpha BgTweenAlpha;

    public TweenAlpha SprTweenAlpha;

    public TweenAlpha TextTweenAlpha;

    public void init()
    {
        int SkillIndex = SkillPopList[0];
        SkillName.text = JsonManager.Instance.languageConfigure[JsonManager.Instance.technologyConfigure[SkillIndex].SkillType];
        SkillIcon.spriteName = JsonManager.Instance.technologyConfigure[SkillIndex].SkillIcon;
        ShowIn.ResetToBeginning();
        ShowIn.PlayForward();
        BgTweenAlpha.PlayForward();
        SprTweenAlpha.PlayForward();
        TextTweenAlpha.PlayForward();
        StartCoroutine(Logic());
    }

    IEnumerator Logic()
    {
        // The popup stays fully visible for 3 seconds, then gets 1 second to fade out before its
        // entry is removed.
        yield return new WaitForSeconds(3f);
        BgTweenAlpha.PlayReverse();
        SprTweenAlpha.PlayReverse();
        TextTweenAlpha.PlayReverse();
        yield return new WaitForSeconds(1f);
        SkillPopList.RemoveAt(0);
        if (SkillPopList.Count > 0)
            init();
        else
            UIManager.Instance.DestroyUI("PopUpSkillOnUI");
    }

    public static void AddPopUpSkillUI(int SkillIndex)
    {
        SkillPopList.Add(SkillIndex);
        // An open popup reaches the new entry on its own when Logic moves down the queue.
        if(UIManager.Instance.ContainsUI("PopUpSkillOnUI"))
        {
            return;
        }
        else
        {
            UIManager.Instance.CreateUI("PopUpSkillOnUI");
            PopUpSkillOnUI SkillOnUI = UIManager.Instance.GetUI("PopUpSkillOnUI") as PopUpSkillOnUI;
            SkillOnUI.init();
        }

    }
}
