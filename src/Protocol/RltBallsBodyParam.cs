/*
 * Holds one ball's id, position, velocity and angular values from the other player's table. When
 * handled, it looks through the table's balls and sets the physics position of the one whose ID
 * equals id to (x, y, z). Nothing happens while there is no table controller, so a message that
 * arrives outside a game is dropped.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// One ball's body on the other player's table (SyncBallsBodyParam): it is put where the message says.
    /// </summary>
    public class RltBallsBodyParam : RltProtocolBase
    {
        private int id;
        private float ballVelocity;
        private float x;
        private float y;
        private float z;
        private float angularX;
        private float angularY;
        private float angularZ;

        public RltBallsBodyParam()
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

        public float BallVelocity
        {
            get
            {
                return ballVelocity;
            }

            set
            {
                ballVelocity = value;
            }
        }

        public float X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public float Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        public float Z
        {
            get
            {
                return z;
            }

            set
            {
                z = value;
            }
        }

        public float AngularX
        {
            get
            {
                return angularX;
            }

            set
            {
                angularX = value;
            }
        }

        public float AngularY
        {
            get
            {
                return angularY;
            }

            set
            {
                angularY = value;
            }
        }

        public float AngularZ
        {
            get
            {
                return angularZ;
            }

            set
            {
                angularZ = value;
            }
        }

        public override void handler()
        {
            // No table controller means no table to update; returning here keeps the loop below
            // from reading AllBallsList through a null controller.
            if (NewGameManager.Instance.m_kTableController == null)
            {
                return;
            }
            // The loop runs through every ball rather than stopping at the first match, so if two
            // balls shared an id both would be moved; an id that matches no ball changes nothing.
            foreach (PoolBall ball in NewGameManager.Instance.m_kTableController.AllBallsList)
            {
                if (ball.ID == id)
                {
                    // The y from the message replaces the ball's height, unlike RltBallPos, which
                    // keeps the ball's current height.
                    ball.PhysicsPosition = new Vector3(x, y, z);
                }
            }
        }
    }
}
