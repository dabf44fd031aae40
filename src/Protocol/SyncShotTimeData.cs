/*
 * Packs every ball position, then the cue angles, slope and force, into one float array that goes
 * out as a single message.
 */
namespace Protocol {
using PlayerIOClient;
using UnityEngine;
public class SyncShotTimeData : ReqProtocolBase {
	private float[] data;
	private int count;

	public SyncShotTimeData(Vector3[] BallsPosition, Vector3 CuePivotAngles, float cueslope, float focevalue) {
		count = BallsPosition.Length;
		// The length is 3n+6; with 16 balls, slots 0–47 hold positions, 48–50 the angles, 51 the
		// slope, 52 the force, and count ends at 54.
		data = new float[count * 3 + 6];
		for (int i = 0; i < count; i++) {
			data[i * 3] = BallsPosition[i].x;
			data[i * 3 + 1] = BallsPosition[i].y;
			data[i * 3 + 2] = BallsPosition[i].z;

		}
		count *= 3;

		data[count] = CuePivotAngles.x;
		data[count + 1] = CuePivotAngles.y;
		data[count + 2] = CuePivotAngles.z;
		count += 3;
		data[count++] = cueslope;
		data[count++] = focevalue;
	}

	public override void SendMsg(Connection connection) {
		// Copies into object[] so each float goes out as its own argument of the message.
		object[] sendData = new object[count];
		for (int i = 0; i < count; i++) {
			sendData[i] = data[i];
		}
		connection.Send(string.Empty + MsgType.SyncShotTimeData, sendData);
		MsgType.lastTime [MsgType.SyncShotTimeData] = Time.time;
	}
}
}
