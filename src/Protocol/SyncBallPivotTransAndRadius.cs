/*
 * Sends a ball pivot position and radius to the server, with a throttle. The Vector3 is copied
 * into an STv3 when the object is built, so later changes to the source vector are not sent.
 */
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class SyncBallPivotTransAndRadius : ReqProtocolBase
	{
		private STv3 position;
		private float radius;

		public SyncBallPivotTransAndRadius (Vector3 position,float radius)
		{
			this.position = new STv3(position);
			this.radius = radius;
		}

		public override void SendMsg (PlayerIOClient.Connection connection)
		{
			if (connection == null) {
				return;
			}

			// Drops the update if less than SyncTime has passed since the last one sent. With
			// SyncTime 0.1, a last send at 5.00 and a call at 5.05, nothing is sent. Dropped
			// updates are not queued.
			if(Time.time - MsgType.lastTime[MsgType.SyncBallPivotTransAndRadius] < DataManager.Instance.SyncTime){
				return;
			}

			connection.Send(""+MsgType.SyncBallPivotTransAndRadius,
			                position.x,
			                position.y,
			                position.z,
			                radius);
			MsgType.lastTime [MsgType.SyncBallPivotTransAndRadius] = Time.time;
		}
	}
}
