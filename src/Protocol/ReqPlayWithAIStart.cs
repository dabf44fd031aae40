/*
 * Starts an AI match in a room and sends the room id with an isSnooker flag. Nothing is sent in
 * any of the three offline game types.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqPlayWithAIStart : ReqProtocolBase
	{ 
		int roomID;
		bool isSnooker;

		public ReqPlayWithAIStart(int roomID,bool isSnooker)
		{
			this.roomID = roomID;
			this.isSnooker = isSnooker;
		}

		public ReqPlayWithAIStart(int roomID,GameType type)
		{
			this.roomID = roomID;
			// Only SingleOnlineSnooker sets the flag; every other type leaves it false.
			if(type == GameType.SingleOnlineSnooker){
				isSnooker = true;
			}
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket){
				return;
			}
			connection.Send (""+MsgType.ReqPlayWithAIStart,new object[]{
				roomID,
				isSnooker
			});
		}
	}
}
