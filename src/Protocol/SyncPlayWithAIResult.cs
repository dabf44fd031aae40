/*
 * Sends the winner's SID after a game against the AI; the offline 8-ball, snooker and side-pocket
 * types return without sending.
 */
namespace Protocol {

public class SyncPlayWithAIResult : ReqProtocolBase {
	private string WinnerSID;
	public SyncPlayWithAIResult(string WinnerSID) {
		this.WinnerSID = WinnerSID;
	}

	public override void SendMsg (PlayerIOClient.Connection connection) {
		if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket) {

			return;
		}

		connection.Send(string.Empty + MsgType.SyncPlayWithAIResult, WinnerSID);
	}
}

}
