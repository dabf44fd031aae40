/*
 * Shows a rating prompt that tweens in after 0.1s. Either choice logs an event, plays the hide
 * tween and destroys the prompt when that tween finishes. The rate choice also stores GoodPing as
 * 1 and opens the configured version URL.
 */
using UnityEngine;
using System.Collections;

public class StarRatingUI : BaseUI
{
	public TweenPosition ShowIn;
	public TweenPosition HideOut;
	public TweenAlpha MaskAlpha;
	
	public override void Show ()
	{
		StartCoroutine (WaitLaod ());

	}

	public override void Hide ()
	{
		MaskAlpha.PlayReverse ();
		HideOut.PlayForward ();
		// Destruction waits for the hide-out tween so the slide-out stays visible.
		HideOut.AddOnFinished (delegate {
			DestroyUI ();
		});
	}

	IEnumerator WaitLaod ()
	{
		yield return new WaitForSeconds (0.1f);
		ShowIn.PlayForward ();
		MaskAlpha.PlayForward ();
	}

	public void DestroyUI ()
	{
		UIManager.Instance.DestroyUI ("StarRatingUI");
	}

	public void OnPressRatinghandler ()
	{ 
		PlayerPrefs.SetInt ("GoodPing", 1); 
		Application.OpenURL (DataManager.Instance.VersionConf.Url);
		AnalyticsManager.Instance.CustomEvent ("log", "click", "goevaluate", 1);
		Hide ();
	}

	public void OnPressNotRatingHandler ()
	{
		AnalyticsManager.Instance.CustomEvent ("log", "click", "cancelevaluate", 1);
		Hide ();
	}



}
