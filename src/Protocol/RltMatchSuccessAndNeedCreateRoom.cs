/*
 * Reacts to a match where this client must create the game room: it picks the game type from the
 * room type, then asks the room session to create that room and reports the outcome to the match
 * server.
 */
using UnityEngine;

namespace Protocol
{
    public class RltMatchSuccessAndNeedCreateRoom : RltProtocolBase
    {
        string roomType;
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

        public override void handler()
        {
            // The literal "faild" marks a failed match; only a log line results.
            if (roomType == "faild")
            {
                Debug.Log("Match faild");
            }
            else
            {
                // The first character selects the game type; any other first character leaves
                // GameType as it was.
                if (roomType[0] == 'N')
                {
                    DataManager.Instance.GameType = GameType.SingleOnLineSidePocket;
                }
                else if (roomType[0] == 'E')
                {
                    DataManager.Instance.GameType = GameType.SingleOnline8Ball;
                }

                else if (roomType[0] == 'S')
                {
                    DataManager.Instance.GameType = GameType.SingleOnlineSnooker;
                }

                // On success the new room ID is sent to the match room; on failure the match
                // connection is dropped.
                PlayerIORoomSessionManager.Instance.CreateRoom(roomType, (string roomID) =>
                {
                    PlayerIOMatchRoomSessionManager.Instance.SendMsg(new SyncCreateRoomSuccess(roomID));
                }, () =>
                {
                    PlayerIOMatchRoomSessionManager.Instance.Disconnect();
                });
            }
        }
    }
}
