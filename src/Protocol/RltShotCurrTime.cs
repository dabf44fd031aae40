/*
 * Syncs the shot timer from the server and notes when the sync arrived in local real time.
 */
using PlayerIOClient;
using UnityEngine;

namespace Protocol
{
    public class RltShotCurrTime : RltProtocolBase
    {
        private float shotCurrentTime;
        public RltShotCurrTime()
        {
        }

        public float ShotCurrentTime
        {
            get
            {
                return shotCurrentTime;
            }

            set
            {
                shotCurrentTime = value;
            }
        }

        public override void handler()
        {
            // Time.realtimeSinceStartup keeps counting while the game is paused or time-scaled, so
            // the arrival is marked in real time.
            NewGameManager.Instance.LastGotSyncShotCurrTime = Time.realtimeSinceStartup;
            NewGameManager.Instance.SetShotCurrentTime(shotCurrentTime);
        }
    }
}
