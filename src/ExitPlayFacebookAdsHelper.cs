/*
 * Holds one FacebookAdsBase of ad type 3 in a lazily created instance, with the placement picked
 * by release channel on first access. The methods forward to it, and a click also starts loading a
 * replacement ad.
 */
using UnityEngine;
public class ExitPlayFacebookAdsHelper{
	private static ExitPlayFacebookAdsHelper instance=null;
	FacebookAdsBase facebookAds;

	private ExitPlayFacebookAdsHelper ()
	{
		// Other channels leave facebookAds null, so SetFacebookAds must supply one before any
		// forwarding call.
		if (DataManager.Instance.VersionConf.ChannelID == ChannelType.Android8ball || DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidSudan) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_EXIT_PLAY",3);
		} else if (DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidApkpure) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_EXIT_PLAY",3);
		}
	}
	public static ExitPlayFacebookAdsHelper Instance
	{
		get{
			if(instance==null)
				instance=new ExitPlayFacebookAdsHelper();
		
			return instance;
		}
	}

	public FacebookAdsBase GetFacebookAds ()
	{
		return facebookAds;
	}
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
		// No null check here: a current native ad must exist, which holds only after a load has
		// succeeded.
		facebookAds.NativeAd.ExternalClick ();

		// Requests the next ad right after the click; the clicked ad stays current until that load
		// succeeds.
		ChangeAds ();
	}

	public void  ChangeAds ()
	{
		facebookAds.ChangeAds ();
	}
}
