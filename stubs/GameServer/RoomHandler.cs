// Stand-in for the game's server, its seam: the base of a room type's handler, the players in a
// room, and the table of room types and their handlers. The PlayerIO service stand-in runs one
// handler per room, on the main thread. A room type with no handler gets this base, which takes
// every message and answers none.
using System;
using System.Collections.Generic;
using PlayerIOClient;

namespace GameServer
{
    public static class RoomHandlers
    {
        /// <summary>Room type -> its handler type (a RoomHandler with a parameterless constructor).</summary>
        public static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
        {
            { "MyRoom", typeof(MyRoom) },
            { "TwentyEight", typeof(TwentyEightRoom) },
            { "ESingle0", typeof(MatchRoom) },
            { "ESingle1", typeof(MatchRoom) },
            { "ESingle2", typeof(MatchRoom) },
            { "ESingle3", typeof(MatchRoom) },
            { "ESingle4", typeof(MatchRoom) },
            { "ESingle5", typeof(MatchRoom) },
            { "SSingle0", typeof(MatchRoom) },
            { "SSingle1", typeof(MatchRoom) },
            { "SSingle2", typeof(MatchRoom) },
            { "SSingle3", typeof(MatchRoom) },
            { "SSingle4", typeof(MatchRoom) },
            { "SSingle5", typeof(MatchRoom) },
            { "NSingle0", typeof(MatchRoom) },
            { "NSingle1", typeof(MatchRoom) },
            { "NSingle2", typeof(MatchRoom) },
            { "NSingle3", typeof(MatchRoom) },
            { "NSingle4", typeof(MatchRoom) },
            { "NSingle5", typeof(MatchRoom) },
            { "NineBallMatchRoom", typeof(MatchRoomLobby) },
        };

        internal static RoomHandler Create(string roomType)
        {
            Type type;
            if (roomType == null || !Types.TryGetValue(roomType, out type)) return new RoomHandler();
            return (RoomHandler)Activator.CreateInstance(type);
        }
    }

    /// <summary>The server side of one room: players join, send messages and leave.</summary>
    public class RoomHandler
    {
        internal readonly List<Player> players = new List<Player>();
        internal bool visible;

        public string RoomId { get; internal set; }
        public string RoomType { get; internal set; }

        /// <summary>The room's data, as ListRooms matches it; the handler may change it.</summary>
        public Dictionary<string, string> RoomData { get; internal set; }

        /// <summary>The players in the room, in the order they joined.</summary>
        public IList<Player> Players { get { return players.AsReadOnly(); } }

        /// <summary>A player has joined; the client gets its connection right after this.</summary>
        public virtual void UserJoined(Player player) { }

        public virtual void GotMessage(Player player, Message message) { }

        /// <summary>A player has left, by its own disconnect or the room's.</summary>
        public virtual void UserLeft(Player player) { }

        /// <summary>Sends the message to every player in the room.</summary>
        public void Broadcast(string type, params object[] values)
        {
            foreach (Player player in players.ToArray()) player.Send(type, values);
        }
    }

    /// <summary>A player in a room: the user behind one connection.</summary>
    public class Player
    {
        readonly Connection connection;

        internal Player(string connectUserId, Dictionary<string, string> joinData, Connection connection)
        {
            ConnectUserId = connectUserId;
            JoinData = joinData;
            this.connection = connection;
        }

        public string ConnectUserId { get; private set; }
        public Dictionary<string, string> JoinData { get; private set; }

        public void Send(string type, params object[] values) { Send(new Message(type, values)); }

        public void Send(Message message) { connection.Receive(message); }

        /// <summary>Closes the player's connection: the room's UserLeft and the client's OnDisconnect follow on a later frame.</summary>
        public void Disconnect() { connection.Close("Disconnected by the room."); }
    }
}
