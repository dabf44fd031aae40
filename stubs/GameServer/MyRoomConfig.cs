// Stand-in for the game server's copy of the configuration tables: the client's shipped
// Resources/Config files, read as plain JSON.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameServer
{
    internal static class MyRoomConfig
    {
        static JsonElement Read(string name)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Engine.ResourcesPath, "Config", name + ".json"))))
                return doc.RootElement.Clone();
        }

        static object Value(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToArray();
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
                default: return null;
            }
        }

        /// <summary>A table whose rows are objects.</summary>
        public static List<Dictionary<string, object>> Table(string name)
        {
            return ((object[])Value(Read(name))).Cast<Dictionary<string, object>>().ToList();
        }

        public static Dictionary<string, object> Object(string name)
        {
            return (Dictionary<string, object>)Value(Read(name));
        }

        public static int[] Ints(object array)
        {
            return ((object[])array).Select(v => System.Convert.ToInt32(v)).ToArray();
        }

        /// <summary>The cue with this ID in the cue table, or null.</summary>
        public static Dictionary<string, object> Cue(int id)
        {
            return Table("CueConfigure").FirstOrDefault(c => System.Convert.ToInt32(c["ID"]) == id);
        }
    }
}
