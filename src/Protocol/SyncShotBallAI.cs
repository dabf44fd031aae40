/*
 * Sends the isAi flag for every game type except offline side pocket.
 */
namespace Protocol {
	using PlayerIOClient;
	public class SyncShotBallAI: ReqProtocolBase {
		private bool isAi;
		public SyncShotBallAI(bool isAi)  {
			this.isAi = isAi;
		}
		
		public override void SendMsg(Connection connection)  {
			if (DataManager.Instance.GameType != GameType.OffLineSidePocket)  {
			
			connection.Send(MsgType.SyncShotBallAI.ToString(), isAi);
			}
		}
	}
}
