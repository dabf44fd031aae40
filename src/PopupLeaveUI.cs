/*
 * Confirmation popup for leaving a match, which also shows the native ad identified by 3. Show
 * records an impression, fills the ad fields when an ad is returned and shrinks the background
 * when none is loaded.
 */
using UnityEngine;

public class PopupLeaveUI : BaseUI
{
	public TweenScale ShowIn;

	public TweenScale HideOut;

	public TweenAlpha MaskAlpha;

	public UITexture AdsIcon;

	public UILabel AdsTitle;

	public UILabel AdsDes;

	public UILabel Des1;

	public UILabel Des2;

	public UITexture Bg;

	public GameObject AdsObj;

	public override void Show()
	{
		NativeAdsManager.Instance.RecordImpression(3);
		this.RefreshAds();
		this.InitData();
		this.ShowIn.PlayForward();
		this.MaskAlpha.PlayForward();
	}

	public override void Hide()
	{
		this.HideOut.PlayForward();
		this.MaskAlpha.PlayReverse();
	}

	public void PlayHideOutFinished()
	{
		UIManager.Instance.DestroyUI("PopupLeaveUI");
	}

	/// <summary>
	/// Stops the match only if GameSceneLeftTopUI is open. It sets the NewGameManager flags that
	/// end control and timing, runs the left-top UI's leave routine, and starts the battle-end
	/// coroutine on UIManager so that destroying this popup does not stop it.
	/// </summary>
	public void OnPressLeaveHandler()
	{
		if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
		{
			GameSceneLeftTopUI.IsExit = true;
			NewGameManager.Instance.GameStarted = false;
			NewGameManager.Instance.CanControlCue = false;
			NewGameManager.Instance.StopCalculateShotTime();
			NewGameManager.Instance.WaitPlayer = true;
			NewGameManager.Instance.GameOver = true;
			(UIManager.Instance.GetUI("GameSceneLeftTopUI") as GameSceneLeftTopUI).LeaveHandler();
			UIManager.Instance.StartCoroutine(BattleEndUI.WaitShowBattleEndUI());
		}
		UIManager.Instance.Hide("PopupLeaveUI");
	}

	public void OnPressCancelHandler()
	{
		UIManager.Instance.Hide("PopupLeaveUI");
	}

	public void OnPressOpenAdsHandler()
	{
		NativeAdsManager.Instance.ClickCallBack(3);
	}

	/// <summary>
	/// Returns early when no ad is returned, leaving the labels as they were.
	/// </summary>
	public void RefreshAds()
	{
		if (NativeAdsManager.Instance.GetAds(3) == null)
		{
			return;
		}
		this.AdsIcon.mainTexture = NativeAdsManager.Instance.GetAds(3).Icon;
		this.AdsTitle.text = NativeAdsManager.Instance.GetAds(3).Title;
		this.AdsDes.text = NativeAdsManager.Instance.GetAds(3).Body;
	}

	/// <summary>
	/// With no ad loaded, the ad block hides and the background shrinks to height 295 at y 230;
	/// otherwise the prefab layout stays.
	/// </summary>
	public void InitData()
	{
		if (!NativeAdsManager.Instance.IsLoaded(3))
		{
			this.AdsObj.SetActive(false);
			this.Bg.height = 295;
			this.Bg.transform.localPosition = new Vector3(0f, 230f, 0f);
		}
	}
}
