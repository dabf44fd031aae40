/*
 * Shows a tip label that slides in from a rewound tween and sizes its background to the text. The
 * static WaitHide coroutine, started by a caller, plays the hide tween after the delay if a
 * TipsInfoUI is still registered. LoadTipsInfoUI creates the tip except in the GameStart scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TipsInfoUI : BaseUI
{
    public TweenPosition showPos;

    public TweenPosition hidePos;

    public UILabel info;

    public UISprite sprite;

    public override void Show()
    {
        showPos.ResetToBeginning();
        showPos.PlayForward();
    }

    public static IEnumerator WaitHide( float timer )
    {
        yield return new WaitForSeconds(timer);
        if (UIManager.Instance.ContainsUI("TipsInfoUI"))
        {
            var ui = UIManager.Instance.GetUI("TipsInfoUI") as TipsInfoUI;
            if (ui != null)
            {
                ui.hidePos.PlayForward(); 
            }
        }
    }

    public void Init(string val)
    {
        info.text = val;
        // The background is 20 wider than the label (10 each side, with the label moved to x 10)
        // and capped at 400; when capped it grows 4 in height.
        sprite.width = info.width + 20;
        if (sprite.width >= 400)
        {
            sprite.width = 400;
            sprite.height += 4;
        }
        info.gameObject.transform.localPosition = new Vector3(10, info.gameObject.transform.localPosition.y, info.gameObject.transform.localPosition.z);
    }

    public void OnDestroy()
    {
        UIManager.Instance.DestroyUI("TipsInfoUI");  
    }
    public static void LoadTipsInfoUI()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameStart")
        {
            UIManager.Instance.CreateUI("TipsInfoUI", UIManager.Instance.RightBottom, true);
        }
    }
}
