/*
 * Reads a shot snapshot from a message of floats, but the handler uses only the cue slope, passing
 * it to GameSceneRightTopUI when that screen is open.
 */
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

namespace Protocol
{
    public class RltShotTimeData : RltProtocolBase
    {
        List<Vector3> BallsPosition;

        Vector3 CuePivotAngles;

        float Cueslope;

        float Focevalue;

        public RltShotTimeData(Message f)
        {
            // Layout: 16 balls of 3 floats take indices 0 to 47, the cue pivot angles 48 to 50,
            // the slope 51 and the force 52, so the message needs 53 floats.
            uint index = 16;
            BallsPosition = new List<Vector3>();
            for (uint i = 0; i < index; ++i)
            {
                BallsPosition.Add(new Vector3(f.GetFloat(i * 3), f.GetFloat(i * 3 + 1), f.GetFloat(i * 3 + 2)));
            }
            index *= 3;
            CuePivotAngles = new Vector3(f.GetFloat(index), f.GetFloat(index + 1), f.GetFloat(index + 2));
            index += 3;
            Cueslope = f.GetFloat(index++);
            Focevalue = f.GetFloat(index);
        }

        public override void handler()
        {
            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).SetSlopFromServer(Cueslope);
            }
        }
    }
}
