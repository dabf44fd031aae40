// Stand-in for the PlayerIO client's multiplayer: creating, joining and listing rooms by type and
// room data, and the Connection to a room, whose messages go to the room's handler in GameServer.
// What the room sends back, and a disconnect, reach the client on the main thread on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;

namespace PlayerIOClient
{
    public delegate void MessageReceivedEventHandler(object sender, Message e);

    public delegate void DisconnectEventHandler(object sender, string message);

    /// <summary>An address and port of a development server.</summary>
    public class ServerEndpoint
    {
        public ServerEndpoint(string address, int port)
        {
            Address = address;
            Port = port;
        }

        public string Address { get; set; }
        public int Port { get; set; }
    }

    public class RoomInfo
    {
        public string Id { get; internal set; }
        public Dictionary<string, string> RoomData { get; internal set; }
    }

    public class Multiplayer
    {
        readonly string userId;

        internal Multiplayer(string userId) { this.userId = userId; }

        /// <summary>Where rooms would run during development; kept, nothing goes over the network.</summary>
        public ServerEndpoint DevelopmentServer { get; set; }

        /// <summary>Creates a room (a fresh id when roomId is null) and hands its id to success.</summary>
        public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() => Create(roomId, roomType, visible, roomData).RoomId, success, error);
        }

        public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                RoomHandler room;
                if (roomId == null || !Service.Current.rooms.TryGetValue(roomId, out room))
                    throw new PlayerIOError(ErrorCode.UnknownRoom, "Unknown room: " + roomId);
                return Join(room, joinData);
            }, success, error);
        }

        /// <summary>Joins the room with this id, creating it first when there is none.</summary>
        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                RoomHandler room;
                if (roomId == null || !Service.Current.rooms.TryGetValue(roomId, out room)) room = Create(roomId, roomType, visible, roomData);
                return Join(room, joinData);
            }, success, error);
        }

        /// <summary>The visible rooms of the type whose room data hold every search criterion; a limit of 0 means all.</summary>
        public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                IEnumerable<RoomHandler> found = Service.Current.rooms.Values.Where(r => r.RoomType == roomType && r.visible
                    && (searchCriteria == null || searchCriteria.All(c => r.RoomData.TryGetValue(c.Key, out string v) && v == c.Value)));
                found = found.Skip(resultOffset);
                if (resultLimit > 0) found = found.Take(resultLimit);
                return found.Select(r => new RoomInfo { Id = r.RoomId, RoomData = new Dictionary<string, string>(r.RoomData) }).ToArray();
            }, success, error);
        }

        static RoomHandler Create(string roomId, string roomType, bool visible, Dictionary<string, string> roomData)
        {
            Service service = Service.Current;
            string id = roomId ?? "room" + (++service.nextId);
            if (service.rooms.ContainsKey(id)) throw new PlayerIOError(ErrorCode.RoomAlreadyExists, "The room already exists: " + id);
            RoomHandler room = RoomHandlers.Create(roomType);
            room.RoomId = id;
            room.RoomType = roomType;
            room.visible = visible;
            room.RoomData = roomData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(roomData);
            service.rooms[id] = room;
            return room;
        }

        /// <summary>The room takes the player in (its handler's UserJoined), then the client gets the connection.</summary>
        Connection Join(RoomHandler room, Dictionary<string, string> joinData)
        {
            Connection connection = new Connection(room);
            connection.player = new Player(userId, joinData == null ? new Dictionary<string, string>() : new Dictionary<string, string>(joinData), connection);
            room.players.Add(connection.player);
            room.UserJoined(connection.player);
            return connection;
        }
    }

    public class Connection
    {
        readonly RoomHandler room;
        internal Player player;

        internal Connection(RoomHandler room)
        {
            this.room = room;
            Connected = true;
        }

        public event MessageReceivedEventHandler OnMessage;
        public event DisconnectEventHandler OnDisconnect;

        public bool Connected { get; private set; }

        /// <summary>Sends a message to the room's handler; it gets it on a later frame.</summary>
        public void Send(string type, params object[] parameters)
        {
            if (!Connected) return;
            Message message = new Message(type, parameters);
            Engine.Post(() =>
            {
                if (room.players.Contains(player)) room.GotMessage(player, message);
            });
        }

        public void Disconnect() { Close("Disconnected by the client."); }

        /// <summary>A message from the room: OnMessage gets it on a later frame, unless the connection has closed by then.</summary>
        internal void Receive(Message message)
        {
            if (!Connected) return;
            Engine.Post(() =>
            {
                if (Connected && OnMessage != null) OnMessage(this, message);
            });
        }

        /// <summary>Ends the connection: the room lets the player go (a room left empty closes) and OnDisconnect fires, both on a later frame.</summary>
        internal void Close(string reason)
        {
            if (!Connected) return;
            Connected = false;
            Engine.Post(() =>
            {
                if (room.players.Remove(player))
                {
                    room.UserLeft(player);
                    if (room.players.Count == 0 && Service.Current.rooms.TryGetValue(room.RoomId, out RoomHandler same) && same == room)
                        Service.Current.rooms.Remove(room.RoomId);
                }
                if (OnDisconnect != null) OnDisconnect(this, reason);
            });
        }
    }

    /// <summary>A message: its type and its values in order.</summary>
    public class Message
    {
        readonly List<object> values = new List<object>();

        public Message(string type, params object[] values)
        {
            Type = type;
            Add(values);
        }

        public string Type { get; private set; }

        public uint Count { get { return (uint)values.Count; } }

        public object this[uint index] { get { return values[(int)index]; } }

        public void Add(params object[] values)
        {
            if (values != null) this.values.AddRange(values);
        }

        public string GetString(uint index) { return (string)this[index]; }
        public int GetInt(uint index) { return Convert.ToInt32(this[index]); }
        public uint GetUInt(uint index) { return Convert.ToUInt32(this[index]); }
        public long GetLong(uint index) { return Convert.ToInt64(this[index]); }
        public float GetFloat(uint index) { return Convert.ToSingle(this[index]); }
        public double GetDouble(uint index) { return Convert.ToDouble(this[index]); }
        public bool GetBoolean(uint index) { return (bool)this[index]; }

        public override string ToString() { return Type + "(" + string.Join(", ", values) + ")"; }
    }
}
