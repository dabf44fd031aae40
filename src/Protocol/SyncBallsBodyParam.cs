/*
 * Sends one ball's id, speed, position and angular velocity to the connection as flat values and
 * records the send time in MsgType.lastTime. Games against the AI send nothing.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncBallsBodyParam: ReqProtocolBase {
		private int id;
		private float BallVelocity;
		private Vector3 BodyPosition;
		private Vector3 AngularVelocity;
		public SyncBallsBodyParam(int id, float BallVelocity, Vector3 BodyPosition, Vector3 AngularVelocity)  {
			this.id = id;
			this.BallVelocity = BallVelocity;
			this.BodyPosition = BodyPosition;
			this.AngularVelocity = AngularVelocity;
		}
		
		public override void SendMsg(Connection connection)  {
			if (NewGameManager.Instance.PlayWithAI)  {
				
				return;
				}
			// Adding the enum to string.Empty gives its name as the message type; the vectors go
			// out as six separate floats after id and speed.
			connection.Send(string.Empty + MsgType.SyncBallsBodyParam, id, BallVelocity, BodyPosition.x, BodyPosition.y, BodyPosition.z, AngularVelocity.x, AngularVelocity.y, AngularVelocity.z);
			MsgType.lastTime[MsgType.SyncBallsBodyParam] = Time.time;
		}
	}
}
