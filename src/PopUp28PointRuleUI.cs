/*
 * Paged rules popup for the 28-point game. Show centres the scroll view on a rule page and plays
 * the scale and mask tweens, Hide plays them out, and the hide tween's finish handler destroys the
 * popup. Update watches which page UICenterOnChild has centred and lights the dot in Sprite with
 * the same index as that page in RuleObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUp28PointRuleUI : BaseUI
{

    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;
    public UICenterOnChild CenterOnChild;
    public UISprite[] Sprite;

    public List<GameObject> RuleObj = new List<GameObject>();


    private float posX;

    private bool IsFrist = true;

    public override void Show()
    {
        // The loop leaves RuleObjNum at the last index, so with 4 pages Show centres on
        // RuleObj[3]. With one page it stays 0.
        int RuleObjNum = 0;
        for (int i = 0; i < RuleObj.Count; i++)
        {
            if (i != 0) {
                RuleObjNum = i;
            }
        }
        CenterOnChild.CenterOn(RuleObj[RuleObjNum].transform);
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }
    /// <summary>
    /// Gbc
    /// </summary>
    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopUp28PointRuleUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUp28PointRuleUI");
    }
    void Update() {
        for (int i = 0; i < RuleObj.Count; i++)
        {
            // Work happens only when the centred x differs from the recorded posX. The page whose
            // x equals the centred x is found and posX is updated, so later iterations and frames
            // skip until another page is centred. The very first match lights dot 0, whichever
            // page matched.
            if (posX != CenterOnChild.centeredObject.transform.localPosition.x)
            {

                if (CenterOnChild.centeredObject.transform.localPosition.x == RuleObj[i].transform.localPosition.x)
                {
                    posX = CenterOnChild.centeredObject.transform.localPosition.x;
                    if (IsFrist)
                    {
                        SetSpriteShow(0);
                        IsFrist = false;
                    }
                    else {
                        SetSpriteShow(i);
                    }
                    

                }
            }
        }
    }

    private void SetSpriteShow(int index)
    {
        // Exactly one dot gets Point1. An index outside the array leaves every dot as Point2.
        for (int i = 0; i < Sprite.Length; i++)
        {
            if (i == index)
            {
                Sprite[i].spriteName = "Point1";
            }
            else
            {
                Sprite[i].spriteName = "Point2";
            }
        }
    }

}
