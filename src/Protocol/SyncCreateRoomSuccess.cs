/*
 * Sends the new room's id under the SyncCreateRoomSuccess type, with no throttle and no AI check.
 */
namespace Protocol {
	using PlayerIOClient;
	public class SyncCreateRoomSuccess: ReqProtocolBase {
		private string RoomID;
		public SyncCreateRoomSuccess(string RoomID)  {
			this.RoomID = RoomID;
		}
		
		public override void SendMsg(Connection connection)  {
			connection.Send(MsgType.SyncCreateRoomSuccess.ToString(), RoomID);
		}
	}
}
