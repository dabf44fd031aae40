/*
 * Moves the white ball to the X, Y, Z position sent by the server through the table controller.
 * The handler reads m_kTableController and its AllBallsList without null checks, so both must
 * exist when this message arrives.
 */
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;
namespace Protocol
{
	public class RltWhiteBallPosition : RltProtocolBase
	{
		float wx;
		float wy;
		float wz;

		public float Wx {
			get {
				return wx;
			}
			set {
				wx = value;
			}
		}

		public float Wy {
			get {
				return wy;
			}
			set {
				wy = value;
			}
		}

		public float Wz {
			get {
				return wz;
			}
			set {
				wz = value;
			}
		}
		public override void handler ()
		{
			for(int i = 0; i < NewGameManager.Instance.m_kTableController.AllBallsList.Count; i++){
				NewGameManager.Instance.m_kTableController.SetWhiteBallPosFromServer(new Vector3(wx,wy,wz));
			}
		}
	}
}
