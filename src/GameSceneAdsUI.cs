/*
 * Shows a pop-up native ad from ad slot 2 and animates it in and out. Show records an impression,
 * fills the title, body and image, then plays the scale and mask tweens. Hide plays the exit
 * tweens, and PlayHideOutFinished destroys the UI once the exit tween ends.
 */
using UnityEngine;

public class GameSceneAdsUI : BaseUI
{
	public UILabel TitleLabel;

	public UILabel DesLabel;

	public UITexture AdsIcon;

	public TweenScale ShowIn;

	public TweenScale HideOut;

	public TweenAlpha MaskAlpha;

	public override void Show()
	{
		// The impression is recorded before the content is filled, so it is counted even when slot
		// 2 has no ad and the fields keep their old values.
		NativeAdsManager.Instance.RecordImpression(2);
		RefreshAds();
		ShowIn.PlayForward();
		MaskAlpha.PlayForward();
	}

	public override void Hide()
	{
		HideOut.PlayForward();
		MaskAlpha.PlayReverse();
	}

	public void OnPressOPenAdsUIHandler()
	{
		NativeAdsManager.Instance.ClickCallBack(2);
	}

	public void RefreshAds()
	{
		// When there is no ad, the texture and labels are left unchanged.
		if (NativeAdsManager.Instance.GetAds(2) != null)
		{
			AdsIcon.mainTexture = NativeAdsManager.Instance.GetAds(2).Texture;
			TitleLabel.text = NativeAdsManager.Instance.GetAds(2).Title;
			DesLabel.text = NativeAdsManager.Instance.GetAds(2).Body;
		}
	}

	public void OnCloseHandler()
	{
		UIManager.Instance.Hide("GameSceneAdsUI");
	}

	public void PlayHideOutFinished()
	{
		UIManager.Instance.DestroyUI("GameSceneAdsUI");
	}
}
