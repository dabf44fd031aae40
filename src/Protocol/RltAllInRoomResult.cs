using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// Every player is in the room: the game stops waiting for players.
    /// </summary>
    public class RltAllInRoomResult : RltProtocolBase
    {

        public RltAllInRoomResult()
        {
        }

        public override void handler()
        {
            NewGameManager.Instance.WaitPlayer = false;
        }
    }
}
