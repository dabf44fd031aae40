/*
 * Shows the native ad for the battle-end placement on a panel and passes the player's taps to the
 * ad manager. Show hides the ad-choices text and fills the widgets only when the manager reports
 * the placement loaded. RefreshAds records an impression before copying the ad's textures and
 * texts, and it keeps the ad-choices link for the link button. Closing destroys this UI by its
 * name.
 */
using UnityEngine;

public class BattleEndAdsUI : BaseUI
{

	public UITexture				AdsBG;
	public UITexture				AdsIcon;
	public UILabel				    AdsTitle;
	public UILabel					AdsDes;
	public UILabel					AdsBtnlabel;

	public UITexture				AdChoiceIcon ;
	public UILabel					AdChoiceText;

	/// <summary>
	/// Only RefreshAds sets this, so it keeps its default null until an ad has been shown.
	/// </summary>
	private string  				AdChoiceUrl ; 


	public override void Show()
	{
		// Each Show starts with the ad-choices text hidden, and OnPressOpenAdchoiceText toggles it
		// later.
		NGUITools.SetActive(AdChoiceText.gameObject,false);

		if(NativeAdsManager.Instance.IsLoaded((int)NativeAndsPlacment.BATTLE_END))
		{
			RefreshAds();
		}
	}
	
	public override void Hide()
	{
		base.Hide();
	}
	
	public void OnPressAdsHandler()
	{
		NativeAdsManager.Instance.ClickCallBack((int)NativeAndsPlacment.BATTLE_END);
	}

	public void RefreshAds()
	{	
		// With no ad, the widgets keep whatever they showed before and no impression is recorded.
		if(NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END) == null)
		{
			return ; 
		}

		NativeAdsManager.Instance.RecordImpression((int)NativeAndsPlacment.BATTLE_END);

		AdsBG.mainTexture   = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).Texture;
		AdsIcon.mainTexture = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).Icon;

		AdsTitle.text       = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).Title;
		AdsDes.text         = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).Body;
		AdsBtnlabel.text    = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).CallToAction;

		AdChoiceIcon.mainTexture  = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).AdChoiceIcon;
		AdChoiceText.text         = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).AdChoicesText;
		AdChoiceUrl               = NativeAdsManager.Instance.GetAds((int)NativeAndsPlacment.BATTLE_END).AdChoicesLinkUrl;		


	}

	public void OnpressCloseHandler()
	{
		UIManager.Instance.DestroyUI("BattleEndAdsUI");
	}

	public void OnPressOpenAdchoiceText()
	{
		if(!AdChoiceText.gameObject.activeSelf)
		{
			NGUITools.SetActive(AdChoiceText.gameObject,true);
		}	
		else
		{
			NGUITools.SetActive(AdChoiceText.gameObject,false);
		}
	}


	public void OnPressOpenAdchoicesLinkUrl()
	{
		Application.OpenURL(AdChoiceUrl);
	}

}
