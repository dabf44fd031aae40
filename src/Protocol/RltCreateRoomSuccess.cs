using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The game room of a match is ready: its type and id.
    /// </summary>
    public class RltCreateRoomSuccess : RltProtocolBase
    {
        private string roomType;
        private string roomID;

        public RltCreateRoomSuccess()
        {
        }

        public string RoomType
        {
            get
            {
                return roomType;
            }

            set
            {
                roomType = value;
            }
        }

        public string RoomID
        {
            get
            {
                return roomID;
            }

            set
            {
                roomID = value;
            }
        }

        public override void handler()
        {
            // The matched player created the game room (RltMatchSuccessAndNeedCreateRoom,
            // SyncCreateRoomSuccess); the other one joins it and leaves the match room.
            PlayerIORoomSessionManager.Instance.JoinRoom(roomType, roomID);
            PlayerIOMatchRoomSessionManager.Instance.Disconnect();
        }
    }
}
