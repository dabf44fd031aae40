/// <summary>
/// Wraps one FacebookAdsBase of ad type 2 in a lazily created instance, choosing the placement by
/// release channel on first access. Every member forwards to that object.
/// </summary>
public class
	InGameFacebookHelper
{

	FacebookAdsBase facebookAds;
	static InGameFacebookHelper instance=null;

	private InGameFacebookHelper ()
	{
		// On any other channel facebookAds stays null until SetFacebookAds is called.
		if (DataManager.Instance.VersionConf.ChannelID == ChannelType.Android8ball || DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidSudan) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_IN_GAME",2);
		} else if (DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidApkpure) {
			facebookAds = new FacebookAdsBase ("YOUR_FB_PLACEMENT_ID_IN_GAME",2);
		}
	}

	public static InGameFacebookHelper Instance {
		get {
			if (instance == null) {
				instance = new InGameFacebookHelper ();
			}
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
		// Needs a loaded current ad: NativeAd is null before the first successful load, and there
		// is no check.
		facebookAds.NativeAd.ExternalClick();
	}

	public void  ChangeAds ()
	{
		facebookAds.ChangeAds ();
	}

}
