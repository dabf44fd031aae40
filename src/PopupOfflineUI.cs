/*
 * Offline mode picker: its buttons ask GameScenesManager to start 8-ball, snooker or 9-ball
 * offline, and PlayHideOutFinished destroys the popup.
 */
using UnityEngine;

public class PopupOfflineUI : BaseUI
{
	public TweenPosition ShowIn;

	public TweenPosition HideOut;

	public override void Show()
	{
		this.ShowIn.PlayForward();
	}

	public override void Hide()
	{
		this.HideOut.PlayForward();
	}

	public void PlayHideOutFinished()
	{
		UIManager.Instance.DestroyUI("PopupOfflineUI");
	}

	public void Onpress8BallOffline()
	{
		GameScenesManager.Instance.Start8BallOffLineMode();
	}

	public void OnpressSnookerOffline()
	{
		GameScenesManager.Instance.StartSnookerOffLineMode(true);
	}

	public void OnpressSideOffline1()
	{
		GameScenesManager.Instance.Start9BallOffLineMode();
	}
}
