/*
 * Spinning loading indicator with a localized label. When ShopUI is open at Show, it sets a
 * deadline five server-time seconds ahead and Update hides itself once that passes.
 */
using UnityEngine;
using System;

public class DataLoading : BaseUI {
	public UILabel label;
	public UISprite Icon;
	DateTime createUITime;
	public override void Show ()
	{
		if (UIManager.Instance.ContainsUI ("ShopUI")) {
			createUITime = TimeManager.Instance.ServerTime.AddSeconds (5);
		}
        gameObject.SetActive (true);
		if(JsonManager.Instance.languageConfigure != null)
		{
			label.text = JsonManager.Instance.languageConfigure[512];
		}
	}
    
    public override void Hide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
	public void SetLoadingString(string str){
		label.text = str;
	}
	void Update(){
		Icon.transform.Rotate(0,0,5f);
		if (UIManager.Instance.ContainsUI ("ShopUI")) {
			// Negative ticks mean the deadline is past.
			if (createUITime.Subtract(TimeManager.Instance.ServerTime).Ticks < 0) {
				Hide ();	
			}
		}
	}

}
