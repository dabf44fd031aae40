/*
 * Settles a finished online single match from the server-sent winner ID, on the local client and
 * across game, UI, analytics and saved data. It first updates the battle and game counters, then
 * branches on whether the local player won. A win can credit coins, raise the win streak, log
 * analytics and set event states. A loss resets the streak and sets the opposite states. After
 * that it shows end-of-game tips, records the winner, awards achievements, opens the battle-end
 * screen and sets the game-over flags in NewGameManager. Most steps read global singletons, so
 * they must be set up before this handler runs.
 */
using System;
using Network;
using SimpleJson;
using UnityEngine;

namespace Protocol
{
	public class RltSingleGameResult : RltProtocolBase
	{
		/// <summary>
		/// Starts empty, so an unset winner never matches a real server ID and is treated as a
		/// loss.
		/// </summary>
		private string winnerID = string.Empty;

		public String WinnerID {
			get {
				return winnerID;
			}
			set {
				winnerID = value;
			}
		}

		public override void handler ()
		{
			Eventmanager.Instance.BattleCount++;
			// Counts every finished game across sessions in PlayerPrefs, whatever the mode or
			// result, before any early return below.
			PlayerPrefs.SetInt ("totalgame", PlayerPrefs.GetInt("totalgame", 0) + 1);
			int total = PlayerPrefs.GetInt ("totalgame", 0);
			FacebookHandler.Instance.AlikeLog ("totalgame",total);
			// The snooker share is logged only once at least 20 games are stored, so a small total
			// cannot skew it.
			if(total >= 20)
			{
				FacebookHandler.Instance.AlikeLog ("snooker_percentage",PlayerPrefs.GetInt ("snookergame", 0) /total);
			}

			// With no current role data the game counters are still updated, but no win or loss
			// handling, game-over flags or battle-end UI follow.
			if (PlayerDataManager.Instance.currRoledata == null){
				return;
			}
			if (winnerID.Equals(PlayerDataManager.Instance.currRoledata.serverID)) {

				// Coins are credited only in matches against a human.
				if(!NewGameManager.Instance.PlayWithAI){

					if(DataManager.Instance.GameType == GameType.SingleOnline8Ball){
						for(int i = 0; i < JsonManager.Instance.singleRoomConfigure8Ball.Count; i++){
							// Finds the room config whose RoomType, from character index 7 on,
							// parses to the current RoomID. A RoomType whose tail is not an
							// integer makes Int32.Parse throw.
							if(
								Int32.Parse(JsonManager.Instance.singleRoomConfigure8Ball[i].RoomType.Substring(7)) 
								== ClientServer.Instance.RoomID)
							{
								
								// Credits the winner 1.9 times the entry fee in integer math: an
								// entry fee of 100 gives 100 * 19 / 10 = 190 coins, and 15 gives
								// 285 / 10 = 28.
								PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeCoinsCashInClient(JsonManager.Instance.singleRoomConfigure8Ball[i].Entryfee * 19 / 10 , 0);

							}
						}
					}
					if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket){
						for(int i = 0; i < JsonManager.Instance.singleRoomConfigure9Ball.Count; i++){
							if(
								Int32.Parse(JsonManager.Instance.singleRoomConfigure9Ball[i].RoomType.Substring(7)) 
								== ClientServer.Instance.RoomID)
							{
								PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeCoinsCashInClient(JsonManager.Instance.singleRoomConfigure9Ball[i].Entryfee * 19 / 10 , 0);
							}
						}	

					}
					if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
						for(int i = 0; i < JsonManager.Instance.singleRoomConfigureSnooker.Count; i++){
							if(
								Int32.Parse(JsonManager.Instance.singleRoomConfigureSnooker[i].RoomType.Substring(7)) 
								== ClientServer.Instance.RoomID)
							{
								PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeCoinsCashInClient(JsonManager.Instance.singleRoomConfigureSnooker[i].Entryfee * 19 / 10 , 0);
							}
						}
					}

				}
				// Win streaks are kept only for 8-ball and snooker. Side pocket wins leave the
				// streak unchanged.
				if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
					if(PlayerDataManager.Instance.currRoledata.playerContestAssets != null){
						PlayerDataManager.Instance.currRoledata.playerContestAssets.WinStreak+=1;
					}
					else{
						// Creates the contest assets on first use so the first win counts as a
						// streak of 1.
						PlayerDataManager.Instance.currRoledata.playerContestAssets = new PlayerContestAssets();
						PlayerDataManager.Instance.currRoledata.playerContestAssets.WinStreak+=1;
					}
				}

				GameTips2UI.ShowYouWin ();

				AnalyticsManager.Instance.LogScreen("BattleFinish-win");

				// AI-beating analytics fire only in AI matches, with extra events for AI level 10
				// and for room 9.
				if(NewGameManager.Instance.PlayWithAI){
			        if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
						AnalyticsManager.Instance.CustomEvent("number", "BeatAI", "all", 1);	
					
						if(MathHelper.Instance.GetAILevel() == 10){
							AnalyticsManager.Instance.CustomEvent("number", "BeatAI_10", "all", 1);
							if(ClientServer.Instance.RoomID == 9){
								AnalyticsManager.Instance.CustomEvent("number", "10W_BeatAI_10", "all", 1);
							}
						}
					}
				}
				AnalyticsManager.Instance.CustomEvent("gameresult", "win", "all", 1);

				if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnLineSidePocket){
					AnalyticsManager.Instance.CustomEvent("gameresult", "8ball_win", "all", 1);
				}
				if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
					AnalyticsManager.Instance.CustomEvent("gameresult", "snooker_win", "all", 1);
				}
				
				// Each pair of state calls marks this as the latest result and clears the flag of
				// the other result, so only one of them is set at a time.
				Eventmanager.Instance.AddState(0x1000);
				Eventmanager.Instance.AddState(0x20000);
				Eventmanager.Instance.RemoveState(0x40000);
				// BattleCount was raised at the top of this method, so a value of 1 means this is
				// the first battle counted.
				if(Eventmanager.Instance.BattleCount == 1){
					Eventmanager.Instance.AddState(2);
					if(Eventmanager.Instance.OnState(3)){
						AnalyticsManager.Instance.CustomEvent("gameresult", "win", "firstin", 1);
					}
				}
			}
			else{

				// A loss resets the streak only when assets already exist; nothing is created on a
				// loss.
				if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
					if(PlayerDataManager.Instance.currRoledata.playerContestAssets != null){
						PlayerDataManager.Instance.currRoledata.playerContestAssets.WinStreak = 0;
					}
				}

				AnalyticsManager.Instance.LogScreen("BattleFinish-lose");
				
				AnalyticsManager.Instance.CustomEvent("gameresult", "lose", "all", 1);
				
				Eventmanager.Instance.AddState(0x1000);
				Eventmanager.Instance.AddState(0x40000);
				Eventmanager.Instance.RemoveState(0x20000);
				if(Eventmanager.Instance.BattleCount == 1){
					Eventmanager.Instance.AddState(4);
					if(Eventmanager.Instance.OnState(5)){
						AnalyticsManager.Instance.CustomEvent("gameresult", "lose", "firstin", 1);
					}
				}
			}

			// If the table controller or either ball list is missing, the method stops here. The
			// winner is then not stored, no battle-end UI is shown and the game-over flags stay
			// unset.
			if(NewGameManager.Instance.m_kTableController != null
			   && NewGameManager.Instance.m_kTableController.NotInHoleBallsList != null
			   && NewGameManager.Instance.m_kTableController.AllBallsList != null){
				if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
					
					// In snooker, a win with more than one ball still on the table gets a tip. The
					// text differs when OverTimeNum is 3.
					if(NewGameManager.Instance.m_kTableController.NotInHoleBallsList.Count > 1 
					   && winnerID.Equals(PlayerDataManager.Instance.currRoledata.serverID)
					   && UIManager.Instance.ContainsUI("TipsInfoUI"))
					{
						TipsInfoUI.LoadTipsInfoUI();
						if(NewGameManager.Instance.OverTimeNum != 3)
							((UIManager.Instance.GetUI("TipsInfoUI")) as TipsInfoUI).Init(JsonManager.Instance.languageConfigure[681]);
						else
							((UIManager.Instance.GetUI("TipsInfoUI")) as TipsInfoUI).Init(JsonManager.Instance.languageConfigure[710]);
					}
				}else if(DataManager.Instance.GameType == GameType.SingleOnline8Ball){
					// In 8-ball, a win with ball index 8 still on the table gets the same kind of
					// tip.
					if(
						!NewGameManager.Instance.m_kTableController.AllBallsList[8].ballIsOut
						&& winnerID.Equals(PlayerDataManager.Instance.currRoledata.serverID)
						&& UIManager.Instance.ContainsUI("TipsInfoUI"))
					{
						TipsInfoUI.LoadTipsInfoUI();
						if(NewGameManager.Instance.OverTimeNum != 3)
							((UIManager.Instance.GetUI("TipsInfoUI")) as TipsInfoUI).Init(JsonManager.Instance.languageConfigure[681]);
						else
							((UIManager.Instance.GetUI("TipsInfoUI")) as TipsInfoUI).Init(JsonManager.Instance.languageConfigure[710]);
					}
				}
			}
			else{
				return;
			}
			
			// Stores the winner for code that runs after this handler, such as the battle-end UI.
			DataManager.Instance.winnerID = winnerID;
			
			// Achievement progress is added only for the winner and only for the flags
			// AchievementManager has set.
			if(DataManager.Instance.winnerID.Equals(PlayerDataManager.Instance.currRoledata.serverID)){
				if(AchievementManager.Instance.CarefulGame){
					AchievementManager.Instance.AddAchievementsProgress("carefulgame",1);
				}
				if(AchievementManager.Instance.PowerGame){
					AchievementManager.Instance.AddAchievementsProgress("powergame",1);
				}
				if(AchievementManager.Instance.CushionBlack){
					AchievementManager.Instance.AddAchievementsProgress("cushionblack",1);
				}
			}


			// The battle-end screen is shown with a coroutine unless the player is already leaving
			// the game scene.
			if(!GameSceneLeftTopUI.IsExit){
				UIManager.Instance.StartCoroutine(BattleEndUI.WaitShowBattleEndUI());
			}
			
			// Locks cue control and stops the shot timer so no further shot can be taken after the
			// result.
			NewGameManager.Instance.GameStarted = false;
			NewGameManager.Instance.CanControlCue = false;
			
			NewGameManager.Instance.StopCalculateShotTime();
			
			NewGameManager.Instance.GameOver = true;
			NewGameManager.Instance.WaitPlayer = true;
			
			// In snooker, a running combo is shown as a break of ComboCount + 7: a combo of 2
			// shows 9.
			if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker && NewGameManager.Instance.ComboCount > 0){
				GameTips2UI.ShowBreak(NewGameManager.Instance.ComboCount + 7);
			}

			// Clears the saved room for this player, keyed by serverID + "RoomId".
			PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID+"RoomId", string.Empty);
		}
	}
}
