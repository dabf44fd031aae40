/*
 * Wraps one FacebookAdsBase of ad type 1 in a lazily created instance, choosing the placement by
 * release channel on first access. Every other member forwards to that object.
 */
using AudienceNetwork;
using UnityEngine;

public class BattleEndFacebookAdsHelper{
	private static BattleEndFacebookAdsHelper instance=null;
	FacebookAdsBase facebookAds;

	private BattleEndFacebookAdsHelper ()
	{
		// Only these channels create an ad; on any other channel facebookAds stays null until
		// SetFacebookAds supplies one, and the forwarding methods need it set.
		if (DataManager.Instance.VersionConf.ChannelID == ChannelType.Android8ball || DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidSudan) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_BATTLE_END",1);
		} else if (DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidApkpure) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_BATTLE_END",1);
		} 
	}
	public static BattleEndFacebookAdsHelper Instance
	{
		get{
			if(instance==null)
				instance=new BattleEndFacebookAdsHelper();
		
			return instance;
		}
	}

	public FacebookAdsBase GetFacebookAds ()
	{
		return facebookAds;
	}
	/// <summary>
	/// Later forwarding calls use whichever object was passed in last.
	/// </summary>
	public void SetFacebookAds (FacebookAdsBase ads)
	{
		facebookAds = ads;
	}


	public void LoadAds ()
	{
		facebookAds.LoadAds ();
	}

	public bool  GetLoaded ()
	{
		return facebookAds.IsLoaded ();

	}




	public void RecordImpression ()
	{
		facebookAds.RecordImpression ();
	}

	public void ClickCallBack()
	{
		// NativeAd is null until the first load succeeds, so the click is skipped then.
		if (facebookAds.NativeAd != null) {
			facebookAds.NativeAd.ExternalClick();
		}
	}

	public void  ChangeAds ()
	{
		// FacebookAdsBase disposes its back slot and loads again; the ad on show stays current
		// until the new one loads.
		facebookAds.ChangeAds ();
	}
}
