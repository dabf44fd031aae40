/*
 * Reports a ball falling into a hole. In AI games without a live connection, the report stays
 * local: online single-player types tell the room session, then the pool-type handler (8-ball,
 * snooker or side pocket) receives it. Everything else sends holeID then ballID.
 */
namespace Protocol {
	using PlayerIOClient;
	public class SyncInHole: ReqProtocolBase {
		private int holeID;
		private int ballID;
		public SyncInHole(int holeID, int ballID)  {
			this.holeID = holeID;
			this.ballID = ballID;
		}
		
		public override void SendMsg(Connection connection)  {
			if (NewGameManager.Instance.PlayWithAI)  {
				
				
				if (connection == null || !connection.Connected)  {
					
					
					if ((DataManager.Instance.GameType != GameType.Offline8Ball) && (DataManager.Instance.GameType != GameType.OfflineSnooker) && (DataManager.Instance.GameType != GameType.OffLineSidePocket))  {
						// The room call takes the ball id first, the reverse of the other calls.
						PlayerIODataBaseServerSessionManager.Instance.MyRoom.SyncInHole(ballID, holeID);
						}
					
					
					if ((DataManager.Instance.GameType == GameType.SingleOnline8Ball) || (DataManager.Instance.GameType == GameType.Offline8Ball))  {
						ClientServer.Instance.SyncInHoleHandler(holeID, ballID);
						}
					else if ((DataManager.Instance.GameType == GameType.SingleOnlineSnooker) || (DataManager.Instance.GameType == GameType.OfflineSnooker))  {
						SnookerClientServer.Instance.SyncInHoleHandler(holeID, ballID);
						}
					
					
					if ((DataManager.Instance.GameType == GameType.SingleOnLineSidePocket) || (DataManager.Instance.GameType == GameType.OffLineSidePocket))  {
						SideClientServer.Instance.SyncInHoleHandler(holeID, ballID);
						}
					
					// Returns only when there is no live connection; AI games that are connected
					// fall through and send as well.
					return;
					}
				}
			
			connection.Send(MsgType.SyncInHole.ToString(), holeID, ballID);
		}
	}
}
