/*
 * Prepares a reconnect into an unfinished game. The room type saved for this server ID is matched
 * against the room configurations to recover the room index and room ID. The game scene is then
 * loaded, and reconnect data is requested once it is ready.
 */
using System;
using UnityEngine;

namespace Protocol
{
    public class RltPleasePrepareReConnect : RltProtocolBase
    {
        public override void handler()
        {
            // The key is the server ID followed by "RoomType", so each server account keeps its
            // own saved room.
            string roomType = PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType"); ;
            int getroomID;

            // One loop tests the 8-ball and snooker lists at the same position i; the first match
            // sets SingleRoomIndex to that position.
            for (int i = 0; i < JsonManager.Instance.singleRoomConfigure8Ball.Count; i++)
            {
                if (JsonManager.Instance.singleRoomConfigure8Ball[i].RoomType.Equals(roomType))
                {
                    NewGameManager.Instance.SingleRoomIndex = i;
                    
                    // The room ID is the integer after the first seven characters of the room type
                    // and goes to both client servers; int.Parse throws if that tail is not a
                    // number.
                    SnookerClientServer.Instance.RoomID = ClientServer.Instance.RoomID = getroomID = int.Parse(roomType.Substring(7));
                    break;
                }
                if (JsonManager.Instance.singleRoomConfigureSnooker[i].RoomType.Equals(roomType))
                {

                    SnookerClientServer.Instance.RoomID = ClientServer.Instance.RoomID = getroomID = int.Parse(roomType.Substring(7));
                    NewGameManager.Instance.SingleRoomIndex = i;
                    break;
                }
            }

            // The 9-ball list is searched even after an earlier match, and a match here overwrites
            // SingleRoomIndex.
            for (int i = 0; i < JsonManager.Instance.singleRoomConfigure9Ball.Count; i++)
            {
                if (JsonManager.Instance.singleRoomConfigure9Ball[i].RoomType.Equals(roomType))
                {
                    SnookerClientServer.Instance.RoomID = ClientServer.Instance.RoomID = getroomID = int.Parse(roomType.Substring(7));
                    NewGameManager.Instance.SingleRoomIndex = i;
                    break;
                }
            }


            string sceneName = string.Empty;
            // The scene depends on the GameType set earlier, which this handler does not change;
            // with none of the three types, sceneName stays empty.
            if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker)
            {
                sceneName = "Snooker";
            }
            if (DataManager.Instance.GameType == GameType.SingleOnline8Ball)
            {
                sceneName = "PhysicsTest";
            }
            if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
            {
                sceneName = "SideScene";
            }
            GameScenesManager.Instance.LoadScene(sceneName, () =>
            {
                PlayerIORoomSessionManager.Instance.SendMsg(new ReqReConnectData());
                NewGameManager.Instance.PlayWithAI = false;
                NewGameManager.Instance.AllIsSleeping = false;
                AchievementManager.Instance.InitPerGame(true);
                NewGameManager.Instance.ReconnectIn = true;
            });
        }
    }
}
