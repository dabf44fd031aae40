/*
 * Keeps one custom native template ad from the Google Mobile Ads SDK in a single lazily created
 * instance, and tracks whether that ad loaded or failed. ChangeAds starts each request through the
 * private RequestAd. The load and failure handlers then set the flags and store the ad, which
 * IsLoaded, RecordImpression and ClickCallBack read.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobCustomNativeAdsHelper{
	private static AdmobCustomNativeAdsHelper instance=null;
	CustomNativeTemplateAd nativeAd;
	bool isLoaded=false;
	bool faildLoaded = false;

	private AdmobCustomNativeAdsHelper(){
	}

	public static AdmobCustomNativeAdsHelper Instance
	{
		get{
			if(instance==null)
				instance=new AdmobCustomNativeAdsHelper();
			return instance;
		}
	}
	
	private void RequestAd()
	{
		string AdUnitId = "YOUR_ADMOB_AD_UNIT_ID";
		
		AdLoader loader = new AdLoader.Builder(AdUnitId)
			.ForCustomNativeAd ("xxxx", HandleOnAdClicked)

				.Build();
		loader.LoadAd (new AdRequest.Builder ().Build ());
		loader.OnCustomNativeTemplateAdLoaded += HandleOnAdLoaded;
		loader.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		// Clears the flags and the stored ad so the previous ad is dropped; IsLoaded reports false
		// until this request's load handler runs.
		isLoaded = faildLoaded = false;
		nativeAd = null;
	}
	void HandleOnAdClicked(CustomNativeTemplateAd nativeAd,string str)
	{
		
	}
	void HandleOnAdLoaded (object sender, CustomNativeEventArgs args) {
		isLoaded = true;
		faildLoaded = false;
		nativeAd = args.nativeAd;
	}
	void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		faildLoaded = true;
	}

	public void RecordImpression(){
		// Needs a loaded ad first, because nativeAd is null until HandleOnAdLoaded has run.
		nativeAd.RecordImpression ();

	}

	public void ClickCallBack()
	{
		if (nativeAd == null) {
			return ;
		}
		// Clicks the main image when it has a texture, otherwise the headline when it has text; if
		// neither asset is present, no click is made.
		if (nativeAd.GetTexture2D ("MainImage") != null) {
			nativeAd.PerformClick ("MainImage");
		} else if (nativeAd.GetText ("Headline") != null) {
			nativeAd.PerformClick ("Headline");
		}
	}



	public bool IsLoaded()
	{
		bool btrue=true;
		// A failure wins over the loaded flag: if the failure handler ran, false is returned
		// whatever isLoaded holds.
		if (faildLoaded)
			return false;
		return isLoaded==btrue;
	}
	public void ChangeAds ()
	{
		RequestAd();
	}

}
