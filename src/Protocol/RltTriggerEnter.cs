/*
 * Carries a ball-in-hole trigger from the server: a ball ID, an audio volume, a length value and a
 * hole ID. The handler is empty, so receiving this message changes no state.
 */
using SimpleJson;
using UnityEngine;

namespace Protocol
{
	public class RltTriggerEnter : RltProtocolBase
	{
		private int ballId;
		private float audioVolume;
		private float currentLungth;
		private int holleId;

		public int BallId {
			get {
				return ballId;
			}
			set {
				ballId = value;
			}
		}

		public float AudioVolume {
			get {
				return audioVolume;
			}
			set {
				audioVolume = value;
			}
		}

		public float CurrentLungth {
			get {
				return currentLungth;
			}
			set {
				currentLungth = value;
			}
		}

		public int HolleId {
			get {
				return holleId;
			}
			set {
				holleId = value;
			}
		}

		public override void handler ()
		{
		}
		
	}
}
