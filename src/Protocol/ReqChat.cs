/*
 * Shows a chat message by id in the top player info panel if it is open, and sends it unless
 * playing the AI. Repeats within one second of game time are dropped.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqChat : ReqProtocolBase
	{
		int id;

		public ReqChat(int id)
		{
			this.id=id;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqChat] < 1) {
				return;
			}
			// The stamp is set before the display and send, so an AI-game chat also starts the
			// one-second cooldown.
			MsgType.lastTime [MsgType.ReqChat] = Time.time;
			if(UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI")){
				(UIManager.Instance.GetUI("GameSceneTopPlayerInfoUI") as GameSceneTopPlayerInfoUI).ShowChatMessage(true,id);
			}
			if(!NewGameManager.Instance.PlayWithAI){
				connection.Send (MsgType.ReqChat.ToString (),new object[]{
					id
				});
			}
		}
	}
}
