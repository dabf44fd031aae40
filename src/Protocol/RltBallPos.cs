using PlayerIOClient;
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// Where every ball stopped on the other player's table (SyncBallPos): x and z of each ball in
    /// turn, then the first ball hit, the cushions hit and the random seed of the shot.
    /// </summary>
    public class RltBallPos : RltProtocolBase
    {
        private float[] positions = new float[0];
        private int firstHitBallID;
        private int hitWallCount;
        private long randNow;

        public RltBallPos()
        {
        }

        /// <summary>
        /// Reads the message as SyncBallPos writes it: the positions are all values but the last three.
        /// </summary>
        public RltBallPos(Message message)
        {
            uint count = message.Count - 3;
            positions = new float[count];
            for (uint i = 0; i < count; i++)
            {
                positions[i] = message.GetFloat(i);
            }
            firstHitBallID = message.GetInt(count);
            hitWallCount = message.GetInt(count + 1);
            randNow = message.GetLong(count + 2);
        }

        public float[] Positions
        {
            get
            {
                return positions;
            }

            set
            {
                positions = value;
            }
        }

        public int FirstHitBallID
        {
            get
            {
                return firstHitBallID;
            }

            set
            {
                firstHitBallID = value;
            }
        }

        public int HitWallCount
        {
            get
            {
                return hitWallCount;
            }

            set
            {
                hitWallCount = value;
            }
        }

        public long RandNow
        {
            get
            {
                return randNow;
            }

            set
            {
                randNow = value;
            }
        }

        public override void handler()
        {
            NewGameManager.Instance.FirstHitBallID = firstHitBallID;
            NewGameManager.Instance.HitWallsCount = hitWallCount;
            MathHelper.Instance.setSeed((int)randNow);
            if (NewGameManager.Instance.m_kTableController == null)
            {
                return;
            }
            // Ball i of the table takes the i-th pair; its height stays as it is.
            for (int i = 0; i * 2 + 1 < positions.Length && i < NewGameManager.Instance.m_kTableController.AllBallsList.Count; i++)
            {
                PoolBall ball = NewGameManager.Instance.m_kTableController.AllBallsList[i];
                ball.PhysicsPosition = new Vector3(positions[i * 2], ball.PhysicsPosition.y, positions[i * 2 + 1]);
            }
        }
    }
}
