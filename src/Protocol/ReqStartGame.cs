/*
 * Starts a game. Online matches only send an empty message. Against the AI nothing is sent;
 * instead, the local server for the current game type is started with PlayTimeOut(true).
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;


namespace Protocol{
	public class ReqStartGame : ReqProtocolBase
	{
		
		
		
		public ReqStartGame()
		{
			
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (NewGameManager.Instance.PlayWithAI) {
				// A null Client is matched only against the three offline types, so an
				// online-single type reaching here starts nothing.
				if(DataManager.Instance.Client == null){
					if(DataManager.Instance.GameType == GameType.Offline8Ball){
						ClientServer.Instance.PlayTimeOut(true);
					}
					else if(DataManager.Instance.GameType == GameType.OfflineSnooker){
						SnookerClientServer.Instance.PlayTimeOut(true);
					}
					else if(DataManager.Instance.GameType == GameType.OffLineSidePocket){
						SideClientServer.Instance.PlayTimeOut(true);
					}
					return;
				}
				// Tech assets are loaded for the player's serverID first. Both delegates passed to
				// Load do the same dispatch, so whichever one Load calls starts the local server
				// for 8-ball, snooker or side pocket.
				PlayerDataManager.Instance.currRoledata.playerTechAssets.Load(PlayerDataManager.Instance.currRoledata.serverID,
					delegate {
						if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.Offline8Ball){
							ClientServer.Instance.PlayTimeOut(true);
						}
						else if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker){
							SnookerClientServer.Instance.PlayTimeOut(true);
						}
						else if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket || DataManager.Instance.GameType == GameType.OffLineSidePocket){
							SideClientServer.Instance.PlayTimeOut(true);
						}
						return;
					},delegate {
						if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.Offline8Ball){
							ClientServer.Instance.PlayTimeOut(true);
						}
						else if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker){
							SnookerClientServer.Instance.PlayTimeOut(true);
						}
						else if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket || DataManager.Instance.GameType == GameType.OffLineSidePocket){
							SideClientServer.Instance.PlayTimeOut(true);
						}
						return;
					});
				// The game starts later, from the Load callback, not on this line.
				return;
			}
			connection.Send (""+MsgType.ReqStartGame,new object[]{
			});
		}
	}
}
