/*
 * Displays an Audience Network native ad. Register stores the ad, DidLoad copies its title, social
 * context and call-to-action text, and Update copies the cover and icon textures every frame once
 * they exist. Show and Hide toggle node, and the close button destroys the panel.
 */
using UnityEngine;
using AudienceNetwork;

public class FaceBookAdsUI : BaseUI
{
	public UILabel title;
	
	public UILabel socialContext;
	
	public UILabel callToAction;
	
	public UITexture coverImage;
	
	public UITexture iconImage;
	
	public UIButton button;

	public GameObject node;

	private AudienceNetwork.NativeAd nativeAd;

	void Update()
	{
		if (nativeAd != null  && nativeAd.CoverImage != null) {
			coverImage.mainTexture = this.nativeAd.CoverImage.texture;
		}
		if (nativeAd != null  && nativeAd.IconImage != null) {
			iconImage.mainTexture = this.nativeAd.IconImage.texture;
		}
		}

	public override void Show ()
	{
		NGUITools.SetActive (node, true);
		base.Show ();
	}

	public override void Hide ()
	{
		NGUITools.SetActive (node, false);
		base.Hide ();
	}

	public void Register (AudienceNetwork.NativeAd nativeAd)
	{
		this.nativeAd = nativeAd;
	}

	public void DidLoad ()
	{
		// Reads the ad stored by Register, so Register must come first.
		title.text = nativeAd.Title;
		socialContext.text = nativeAd.SocialContext;
		callToAction.text = nativeAd.CallToAction;
		}

	
	public void OnPressCloseButtonHander()
	{
				UIManager.Instance.DestroyUI("FaceBookAdsUI");
	}
}
