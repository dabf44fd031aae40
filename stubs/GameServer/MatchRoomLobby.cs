// Stand-in for the game server's shared match room of side pocket ("NineBallMatchRoom"): it pairs
// the players who join, asks the first to create the single room, and sends the other there once
// it exists; a player left alone for a while is asked to create it alone, and plays the computer
// there at once. A user joining again takes the place of its earlier entry, never pairs with it.
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

namespace GameServer
{
    public class MatchRoomLobby : RoomHandler
    {
        const int SyncCreateRoomSuccess = 55;
        const int RltMatchSuccessAndNeedCreateRoom = 10058, RltCreateRoomSuccess = 10059;

        /// <summary>The single room type the pair plays in.</summary>
        const string SingleRoomType = "NSingle0";

        readonly List<Player> waiting = new List<Player>();
        readonly Dictionary<Player, Player> pairs = new Dictionary<Player, Player>();

        /// <summary>The users asked to create the single room alone: they have waited here, so the room waits no more.</summary>
        internal static readonly HashSet<string> Alone = new HashSet<string>();

        static MatchRoomLobby()
        {
            Engine.Resetting += Alone.Clear;
        }

        public override void UserJoined(Player player)
        {
            MatchRoom.LastRoomType[player.ConnectUserId] = RoomType;
            waiting.RemoveAll(p => p.ConnectUserId == player.ConnectUserId);
            waiting.Add(player);
            if (waiting.Count < 2)
            {
                // No one comes: the player makes the single room alone, where the computer takes
                // the other seat.
                Engine.After(MatchRoom.WaitForOpponent, delegate
                {
                    if (!waiting.Remove(player)) return;
                    Alone.Add(player.ConnectUserId);
                    player.Send(RltMatchSuccessAndNeedCreateRoom.ToString(), SingleRoomType);
                });
                return;
            }
            Player first = waiting[0], second = waiting[1];
            waiting.RemoveRange(0, 2);
            pairs[first] = second;
            first.Send(RltMatchSuccessAndNeedCreateRoom.ToString(), SingleRoomType);
        }

        public override void UserLeft(Player player)
        {
            waiting.Remove(player);
            pairs.Remove(player);
        }

        public override void GotMessage(Player player, Message message)
        {
            Player second;
            if (message.Type == SyncCreateRoomSuccess.ToString() && pairs.TryGetValue(player, out second))
            {
                pairs.Remove(player);
                second.Send(RltCreateRoomSuccess.ToString(), SingleRoomType, message.GetString(0));
            }
        }
    }
}
