using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class SyncBallPos : ReqProtocolBase
	{
		private float[] data;
		private int firstHitBallID;
		private int hitWallCount;
		private int count;
		private long randNow;

		public SyncBallPos (Vector3[] BallsPosition,int firstHitBallID,int hitWallCount,long randNow)
		{
			count = BallsPosition.Length;
				data = new float[count*2];
			for(int i = 0; i < count; i++){
				data[i*2] = BallsPosition[i].x;
				data[i*2+1] = BallsPosition[i].z;
			}
			count *= 2;

			this.firstHitBallID = firstHitBallID;
			this.hitWallCount = hitWallCount;
			this.randNow = randNow;
		}

		public override void SendMsg (PlayerIOClient.Connection connection)
		{
			// Layout for 3 balls: indexes 0 to 5 hold x0, z0, x1, z1, x2, z2. Index 6 holds
			// firstHitBallID, 7 holds hitWallCount and 8 holds randNow, for 9 entries in total.
			object[] para = new object[count+3];
			for(int i = 0 ; i < count; i++){
				para[i] = data[i];
			}
			LogHelper.Instance.Log("firstHitBallID：" + firstHitBallID);
			para[count] = firstHitBallID;
			para[count+1] = hitWallCount;
			para[count+2] = randNow;
			// In AI mode the handler gets !IsMyTurn. A mode outside the three pairs checked sends
			// nothing at all.
			if(NewGameManager.Instance.PlayWithAI){
				if(DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.Offline8Ball){
				ClientServer.Instance.SyncBallPosHandler(!DataManager.Instance.IsMyTurn, para);
				}
				else if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker){
					SnookerClientServer.Instance.SyncBallPosHandler(!DataManager.Instance.IsMyTurn, para);
				}
				else if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket || DataManager.Instance.GameType == GameType.OffLineSidePocket){
SideClientServer.Instance.SyncBallPosHandler(!DataManager.Instance.IsMyTurn, para);
				}
			}
			else{
				connection.Send("" + MsgType.SyncBallPos, para);
			}
		}
	}
}
