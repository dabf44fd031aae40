using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The 28 room did not take the player (or could not be reached): the player stays in the
    /// lobby.
    /// </summary>
    public class Rlt28JoinRoomFaild : RltProtocolBase
    {
        public Rlt28JoinRoomFaild()
        {
        }

        public override void handler()
        {
            Debug.Log("28 join room faild");
            PlayerIOBlackJackRoomSessionManager.Instance.Disconnect();
            if (UIManager.Instance.ContainsUI("PopUp28PointMatchUI"))
            {
                UIManager.Instance.DestroyUI("PopUp28PointMatchUI");
            }
        }
    }
}
