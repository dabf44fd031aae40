/*
 * A slide-in option panel at the top right. Show activates the object and plays the tween forward;
 * Hide plays it in reverse. bShowIn records which of the two was called last, so _hide can switch
 * the object off only while the panel is meant to be hidden. The options, cues and close buttons
 * all just hide the panel.
 */
using System;
using UnityEngine;

public class GameSceneRightTopOptionUI : BaseUI
{
	public TweenPosition ShowIn;

	/// <summary>
	/// True after Show and false after Hide; _hide reads it.
	/// </summary>
	private bool bShowIn;

	private void Start()
	{
	}

	public override void Show()
	{
		base.Show();
		NGUITools.SetActive(base.gameObject, true);
		ShowIn.PlayForward();
		bShowIn = true;
	}

	public override void Hide()
	{
		base.Hide();
		ShowIn.PlayReverse();
		bShowIn = false;
	}

	public void _hide()
	{
		// If Show ran after Hide, the flag is true and the object stays active.
		if (!bShowIn)
		{
			NGUITools.SetActive(base.gameObject, false);
		}
	}

	public void OnPressOptionsHandler()
	{
		UIManager.Instance.Hide("GameSceneRightTopOptionUI");
	}

	public void OnPressCuesHandler()
	{
		UIManager.Instance.Hide("GameSceneRightTopOptionUI");
	}

	public void OnPressCloseHandler()
	{
		UIManager.Instance.Hide("GameSceneRightTopOptionUI");
	}

	public void OnPressLeaveHandler()
	{
		// An AI game sends its result with the stored winner id; any other game sends an exit
		// request to the room.
		if (NewGameManager.Instance.PlayWithAI)
		{
			PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.SyncPlayWithAIResult(DataManager.Instance.winnerID));
		}
		else
		{
			PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqExitGame());
		}
		// Clears the AI flag before returning to the GameStart scene.
		NewGameManager.Instance.PlayWithAI = false;
		GameScenesManager.Instance.LoadScene("GameStart", new Action(() => { }));
	}

	public void OnPress3DHandler()
	{
		SetCamera();
	}

	private void SetCamera()
	{
	}
}
