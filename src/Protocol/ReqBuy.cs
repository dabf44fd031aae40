/*
 * Buys an item, throttled by SyncTime. With no live connection it shows a warning whose two
 * callbacks both just hide it, and the cooldown doesn't start.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqBuy : ReqProtocolBase
	{
		private int itemId;
		private int Cash;

		public ReqBuy(int itemId, int cash)
		{
			this.itemId=itemId;
			Cash = cash;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (MsgType.lastTime [MsgType.ReqBuy] + DataManager.Instance.SyncTime > Time.time) {
				return;
			}
			if(connection == null || !connection.Connected)
			{

				WarnningUI.AddWarnning (new WarnningStruct(string.Empty, 
					JsonManager.Instance.languageConfigure [756], 
					() => {
						UIManager.Instance.Hide("WarnningUI");
					}, 
					() => {
						UIManager.Instance.Hide("WarnningUI");
						}, 1, 0
					));
				
				return;
			}
			// Cash is deducted locally before sending; the server receives only itemId.
			PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash -= Cash;

			MsgType.lastTime [MsgType.ReqBuy] = Time.time;
			connection.Send (MsgType.ReqBuy.ToString (),new object []{
				itemId
			});
		}
	}
}
