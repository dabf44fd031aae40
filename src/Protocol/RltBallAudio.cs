using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// A ball's sound on the other player's table (SyncBallAudio): the sound of that id at the volume.
    /// </summary>
    public class RltBallAudio : RltProtocolBase
    {
        private int id;
        private float audioVolume;

        public RltBallAudio()
        {
        }

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public float AudioVolume
        {
            get
            {
                return audioVolume;
            }

            set
            {
                audioVolume = value;
            }
        }

        public override void handler()
        {
            AudioManager.Instance.PlaySound(id, audioVolume);
        }
    }
}
