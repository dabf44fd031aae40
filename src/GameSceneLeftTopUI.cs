/*
 * Runs the in-game top-left panel, which holds the chat, slot machine, options and ad buttons.
 * Show sets what is visible from the game type and login state. The Android back key and the
 * options button lead to the same exit path: offline modes leave at once through LeaveHandler and
 * a scene load, and other modes open a leave confirmation. SetShow slides either the native ad
 * (slot 2) or the Admob banner in or out depending on whose turn it is.
 */
using System;
using UnityEngine;

public class GameSceneLeftTopUI : BaseUI
{
	public UnityEngine.GameObject Slot;
	public UnityEngine.GameObject ChatNode;
	public UISprite RedIcon;
	public UnityEngine.GameObject FBAdsObj;
	public TweenPosition FBAdsTweenPos;
	public UnityEngine.GameObject AdsObj;
	public TweenPosition AdsTweenPos;
	public UITexture AdsIcon;
	/// <summary>
	/// Static, so the value is shared by every instance and survives scene reloads; Start clears it
	/// each time a new panel starts.
	/// </summary>
	public static bool IsExit = false;

	private void Start()
	{
		IsExit = false;
	}

	public override void Show()
	{
		RedIcon.spriteName = "IconMsg";
		base.Show();
		// Chat is hidden in all three offline game types.
		if (DataManager.Instance.GameType == GameType.Offline8Ball
			|| DataManager.Instance.GameType == GameType.OfflineSnooker
			|| DataManager.Instance.GameType == GameType.OffLineSidePocket)
			NGUITools.SetActive(ChatNode, false);
		// In tutorial mode the whole panel is turned off, not just single buttons.
		if (DataManager.Instance.GameType == GameType.TutorialMode)
			NGUITools.SetActive(gameObject, false);
		// The slot button is shown only when the player is not logged in offline. Each branch
		// changes the active state only when it differs.
		if (DataManager.Instance.LoginState == LoginType.Offline)
		{
			if (NGUITools.GetActive(Slot))
			{
				NGUITools.SetActive(Slot, false);
			}
		}
		else if (!NGUITools.GetActive(Slot))
		{
			NGUITools.SetActive(Slot, true);
		}
	}

	private void Update()
	{
		// The back key works only on Android, and is ignored while the battle end screen is open
		// or during a game against the AI.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && !UIManager.Instance.ContainsUI("BattleEndUI") && !NewGameManager.Instance.PlayWithAI)
		{
			OnPressOptionButtonHandler();
		}
	}

	public void OnPressSlotHandler()
	{
		SlotsManager.Instance.Getweight();
		AnalyticsManager.Instance.CustomEvent("Slot", "print_slot_ingame", "all", 1L);
		// The slot machine's static counters and starting coin total are reset before the UI is
		// created, so each visit counts from zero against the current balance.
		PopUpSlotMachineUI.times_50 = 0;
		PopUpSlotMachineUI.times_500 = 0;
		PopUpSlotMachineUI.times_5k = 0;
		PopUpSlotMachineUI.times_50k = 0;
		PopUpSlotMachineUI.begincoins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
		PopUpSlotMachineUI.win_number = 0;
		UIManager.Instance.CreateUI("PopUpSlotMachineUI");
	}

	public void OnPressOptionButtonHandler()
	{
		if (DataManager.Instance.GameType == GameType.Offline8Ball
			|| DataManager.Instance.GameType == GameType.OfflineSnooker
			|| DataManager.Instance.GameType == GameType.OffLineSidePocket)
		{
			// Only an offline login sets the flag that skips ads on return; the rest of the exit
			// runs for every offline game type.
			if (DataManager.Instance.LoginState == LoginType.Offline)
			{
				DataManager.Instance.BackFromBattleAndNotShowAds = true;
			}
			LeaveHandler();
			// The scene load starts before GameOver is set, and the completion callback does
			// nothing.
			GameScenesManager.Instance.LoadScene("GameStart", new Action(() => { }));
			NewGameManager.Instance.GameOver = true;
		}
		else
			UIManager.Instance.CreateUI("PopupLeaveUI");
	}

	public void LeaveHandler()
	{
		// An AI game reports its result to the database server with the stored winner id; any
		// other game sends an exit request to the room server.
		if (NewGameManager.Instance.PlayWithAI)
		{
			PlayerIODataBaseServerSessionManager.Instance.MyRoom.PlayWithAIResult(DataManager.Instance.winnerID);
		}
		else
		{
			PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqExitGame());
		}
		NewGameManager.Instance.GameStarted = false;
		AnalyticsManager.Instance.LogScreen("ExitBattle");
		// Changes the event manager's state flags in this order: one is added, one removed, and
		// another added after the analytics event.
		Eventmanager.Instance.AddState(262144L);
		Eventmanager.Instance.RemoveState(131072L);
		AnalyticsManager.Instance.CustomEvent("gameresult", "exitbattle", "all", 1L);
		Eventmanager.Instance.AddState(4096L);
	}

	public void OnPressChatHandler()
	{
		UIManager.Instance.CreateUI("ChatMessageSelectUI", UIManager.Instance.LeftTop, true);
	}

	public void OnPressOpenFBAdsHandler()
	{
		RedIcon.spriteName = "kkkkkkk";
		UIManager.Instance.CreateUI("GameSceneAdsUI");
	}

	public void OnPressOpenAdsHandler()
	{
		AdmobHelper.Instance.ShowAds();
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// The native ad takes priority. When it is loaded, its panel slides in only on the opponent's
	/// turn and the method returns. Otherwise the native panel slides out and the Admob panel
	/// slides in on the opponent's turn if an Admob ad is loaded.
	/// </summary>
	public void SetShow()
	{
		if (NativeAdsManager.Instance.IsLoaded(2))
		{
			RefreshAds();
			if (DataManager.Instance.IsMyTurn)
				FBAdsTweenPos.PlayReverse();
			else
				FBAdsTweenPos.PlayForward();
			return;
		}
		FBAdsTweenPos.PlayReverse();
		if (AdmobHelper.Instance.IsLoaded())
		{
			if (DataManager.Instance.IsMyTurn)
			{
				AdsTweenPos.PlayReverse();
			}
			else
			{
				AdsTweenPos.PlayForward();
			}
		}
		else
		{
			AdsTweenPos.PlayReverse();
		}
	}

	public void RefreshAds()
	{
		// Resets the chat icon sprite as well as refreshing the ad icon, so refreshing the ad also
		// clears the message indicator.
		RedIcon.spriteName = "IconMsg";
		if (NativeAdsManager.Instance.GetAds(2) != null)
		{
			AdsIcon.mainTexture = NativeAdsManager.Instance.GetAds(2).Icon;
		}
	}
}
