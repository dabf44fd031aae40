/*
 * Replays a shot sent by the server. The message's values are held in float fields, and the white
 * ball is moved to the server's position. The whole message is then passed to the cue controller
 * to perform the shot.
 */
using UnityEngine;

namespace Protocol
{
    public class RltShotBall : RltProtocolBase
    {
        private float i;

        private float x;

        private float z;

        private float phi;

        private float cuex;

        private float cuey;

        /// <summary>
        /// Server position of the white ball on the table plane; the height is kept from the local
        /// ball.
        /// </summary>
        private float whiteBallPos_X;
        private float whiteBallPos_Z;

        public RltShotBall()
        {

        }

        public float I
        {
            get
            {
                return i;
            }

            set
            {
                i = value;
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

        public float Phi
        {
            get
            {
                return phi;
            }

            set
            {
                phi = value;
            }
        }

        public float Cuex
        {
            get
            {
                return cuex;
            }

            set
            {
                cuex = value;
            }
        }

        public float Cuey
        {
            get
            {
                return cuey;
            }

            set
            {
                cuey = value;
            }
        }

        public float WhiteBallPos_X
        {
            get
            {
                return whiteBallPos_X;
            }

            set
            {
                whiteBallPos_X = value;
            }
        }

        public float WhiteBallPos_Z
        {
            get
            {
                return whiteBallPos_Z;
            }

            set
            {
                whiteBallPos_Z = value;
            }
        }

        public override void handler()
        {
            // The point marker on GameSceneRightTopUI is hidden when that screen is open.
            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).PointNode.SetActive(false);
            }
            // AllBallsList[0] is treated as the white ball: X and Z come from the message while Y
            // keeps its current value. This runs before ShotFromServer so the shot starts from the
            // server's position. A table controller must exist when this message arrives.
            NewGameManager.Instance.m_kTableController.AllBallsList[0].PhysicsPosition = new Vector3(whiteBallPos_X, NewGameManager.Instance.m_kTableController.AllBallsList[0].PhysicsPosition.y, whiteBallPos_Z);
            // ShotFromServer receives this whole message object.
            NewGameManager.Instance.m_kTableController.CueController.ShotFromServer(this);

        }

    }
}
