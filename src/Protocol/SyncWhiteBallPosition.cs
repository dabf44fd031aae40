/*
 * Sends the white ball position, throttled by SyncTime unless IsImmediately is set. In AI games it
 * instead applies the position locally through RltWhiteBallPosition when it is not the local turn.
 */
namespace Protocol {
using PlayerIOClient;
using UnityEngine;
public class SyncWhiteBallPosition : ReqProtocolBase {
	private STv3 WhiteBallPosition;
	private bool IsImmediately;
	public SyncWhiteBallPosition(Vector3 WhiteBallPosition, bool IsImmediately = false) {
		this.WhiteBallPosition = new STv3(WhiteBallPosition);
		this.IsImmediately = IsImmediately;
	}

	public override void SendMsg (Connection connection) {
		// IsImmediately skips the throttle for positions that must go out at once.
		if (!IsImmediately && ((Time.time - MsgType.lastTime [MsgType.SyncWhiteBallPosition]) < DataManager.Instance.SyncTime)) {
			return;
		}
		if (NewGameManager.Instance.PlayWithAI) {
			if (!DataManager.Instance.IsMyTurn) {
				RltWhiteBallPosition r = new RltWhiteBallPosition();
				r.Wx = WhiteBallPosition.x;
				r.Wy = WhiteBallPosition.y;
				r.Wz = WhiteBallPosition.z;
				r.handler ();

			}


			// AI games never send, and this path leaves lastTime unchanged.
			return;
		}

		connection.Send (string.Empty + MsgType.SyncWhiteBallPosition, WhiteBallPosition.x, WhiteBallPosition.y, WhiteBallPosition.z);
		MsgType.lastTime[MsgType.SyncWhiteBallPosition] = Time.time;
	}
}
}
