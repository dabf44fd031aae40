/*
 * Double-buffers two Audience Network native ads: slot now is the ad on show, and slot 1-now takes
 * each new load. On success the slots swap, the cover, icon and AdChoices images load in
 * coroutines on UIManager, and NativeAdsManager gets the ad's text for adType. isLoaded is cleared
 * when a load starts and set only on success. ChangeAds disposes the back slot before loading
 * again.
 */
using System;
using AudienceNetwork;

public class FacebookAdsBase
{
	/// <summary>
	/// Slot now is on show; slot 1-now is loading or holds the previous ad.
	/// </summary>
	AudienceNetwork.NativeAd[] nativeAds=new AudienceNetwork.NativeAd[2];
	int now;
	string adID="YOUR_FB_PLACEMENT_ID_DEFAULT";
	bool isLoaded;
	int adType;

	public FacebookAdsBase(string AdID, int adType)
	{
		now = 0;
		adID = AdID;
		this.adType = adType;
	}

	public AudienceNetwork.NativeAd NativeAd {
		get {
			// Null until the first load succeeds, because both slots start empty.
			return nativeAds [now];
		}
	}

	public string GetID ()
	{
		return adID;
	}

	public void LoadAds (Action success = null, Action<string> failed = null)
	{
		isLoaded = false;

		// For example, with now = 0 the new ad goes into slot 1; on success now becomes 1 and slot
		// 0 keeps the older ad.
		nativeAds[1 - now] = new AudienceNetwork.NativeAd (adID, adType);
		// Starts false so RecordImpression logs this ad once.
		nativeAds[1 - now].AdImpression = false;
		nativeAds[1 - now].RegisterGameObjectForImpressionNGUI(UIManager.Instance.gameObject);
			nativeAds[1-now].NativeAdDidLoad = delegate() {
			// The success callback runs before isLoaded is set and before the swap, so inside it
			// IsLoaded and NativeAd still show the previous state.
			if (success != null)
				success ();
			isLoaded = true;
			now = 1 - now;

			// After the swap, NativeAd is the ad that just loaded.
			UIManager.Instance.StartCoroutine (NativeAd.LoadCoverImage (NativeAd.CoverImageURL));
			UIManager.Instance.StartCoroutine (NativeAd.LoadIconImage (NativeAd.IconImageURL));
			UIManager.Instance.StartCoroutine (NativeAd.LoadAdChoicesImage (NativeAd.AdChoicesImageURL));
			NativeAdsManager.Instance.Refresh (adType,
				NativeAd.Title,
				NativeAd.Body,
				NativeAd.Subtitle,
				NativeAd.SocialContext,
				NativeAd.CallToAction,
				null,
				null
			);

		};
		nativeAds[1-now].NativeAdDidFailWithError = delegate (string error) {
			// On failure now is unchanged, so the earlier ad stays current and isLoaded stays
			// false.
			if (failed != null)
				failed (error);
		};
		nativeAds[1-now].NativeAdWillLogImpression = delegate () {
		};
		nativeAds[1-now].NativeAdDidClick = delegate () {
		};
		nativeAds [1-now].LoadAd ();
	}


	public void RecordImpression ()
	{
		if (NativeAd == null) {
			return;
		}
		// The flag is set before logging, so repeated calls for the same ad log one impression.
		if (!NativeAd.AdImpression) {
			NativeAd.AdImpression = true;
			NativeAd.ExternalLogImpression ();


		}
	
	}



	public bool  IsLoaded ()
	{
		return isLoaded;
	}

	public void Distroy ()
	{
		// Disposes both slots but leaves the references in the array.
		for (int i = 0; i < 2; i++) {
			if (nativeAds [i] != null) {
				nativeAds [i].Dispose ();
			}
		}
	}

	public void ChangeAds (Action success = null, Action<string> failed = null)
	{
		// After a swap the back slot holds the previously shown ad; if a load never finished, it
		// holds that unfinished ad instead.
		if (nativeAds [1 - now]) {
			nativeAds [1 - now].Dispose ();
		}
		LoadAds (success, failed);
	}



}
