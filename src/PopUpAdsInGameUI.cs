/*
 * Closes an in-game ad pop-up; its Show and Hide do nothing, so it appears and goes without
 * tweens.
 */
using UnityEngine;

public class PopUpAdsInGameUI : BaseUI
{

    public UISprite bgSpr;

    public Transform closeButtonTrans;

    /// <summary>
    /// Empty on purpose for this pop-up, so the base show and hide behaviour is replaced by
    /// nothing.
    /// </summary>
    public override void Show()
    {
       
    }

    public override void Hide()
    {
       
    }

    public void OnPressCloseButtonHandler()
    {
        AdmobHelper.Instance.DestroyAds();
        UIManager.Instance.DestroyUI("PopUpAdsInGameUI");
        // After the ad closes, the top-left game UI is told to show again, but only if it exists.
        if(UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
        {
            ((UIManager.Instance.GetUI("GameSceneLeftTopUI")) as GameSceneLeftTopUI).SetShow();
        }
    }

    void Update()
    {
        // On Android the Escape (back) key closes the pop-up as well.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressCloseButtonHandler();
        }
    }
}
