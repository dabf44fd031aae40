/*
 * Shot button that fires the cue when the player may act, and hides itself whenever it is not this
 * player's turn.
 */
using UnityEngine;

public class ShotButtonUI : BaseUI
{
	public GameObject mark;

	public override void Show ()
	{
		NGUITools.SetActive (gameObject, true);
		HidePointMask ();
	}

	/// <summary>
	/// Acts only while the button is active, so the repeated calls from Update do nothing after the
	/// first. It also clears CueForceUI's needPressShotButton and calls its Reuse.
	/// </summary>
	public override void Hide ()
	{
		if (NGUITools.GetActive (gameObject)) {
			NGUITools.SetActive (gameObject, false);
			if (UIManager.Instance.ContainsUI ("CueForceUI")) {
				(UIManager.Instance.GetUI ("CueForceUI") as CueForceUI).needPressShotButton = false;
				(UIManager.Instance.GetUI ("CueForceUI") as CueForceUI).Reuse ();
			}
		}
	}

	public void HidePointMask ()
	{
		NGUITools.SetActive (mark, false);
	}

	public void OnPressShotButtonHandler ()
	{
		// A shot is attempted only when cue control is allowed, no shot has been made and it is
		// this player's turn. The button hides only if Shot returns true, but analytics and
		// tutorial state are logged either way.
		if (NewGameManager.Instance.CanControlCue && !NewGameManager.Instance.Shoted && DataManager.Instance.IsMyTurn) {
			if (NewGameManager.Instance.m_kTableController.CueController.Shot ()) {
				(UIManager.Instance.GetUI ("CueForceUI") as CueForceUI).ChangeShotButtonState (false);
				UIManager.Instance.Hide ("ShotButtonUI");
			}

			AnalyticsManager.Instance.CustomEvent ("ingame", "pressShotbutton", "all", 1);
			FacebookHandler.Instance.AlikeLog ("Advanced_player", 0);
			Eventmanager.Instance.AddState ((long)TutorialState.PressShotButton);
			// The first-press event is sent only when the tutorial reports the
			// FirstPressShotButton state.
			if (Eventmanager.Instance.OnState((long)TutorialState.FirstPressShotButton)) {
				AnalyticsManager.Instance.CustomEvent ("ingame", "pressShotbutton", "firstin", 1);
			}
		}
	}

	void Update ()
	{
		if (!DataManager.Instance.IsMyTurn) {
			UIManager.Instance.GetUI ("ShotButtonUI").Hide ();
		}
	}
}
