// Stand-in for the PlayerIO client's BigDB: tables of DatabaseObjects keyed by string, stored by
// the service. What a load hands out is the client's own copy; Save writes it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace PlayerIOClient
{
    public class BigDB
    {
        internal BigDB() { }

        /// <summary>Hands the stored object to success, or null when there is none.</summary>
        public void Load(string table, string key, Callback<DatabaseObject> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                DatabaseObject stored;
                return Service.Current.Table(table).TryGetValue(key, out stored) ? stored.Copy() : null;
            }, success, error);
        }

        /// <summary>Hands the stored object to success, storing an empty one first when there is none.</summary>
        public void LoadOrCreate(string table, string key, Callback<DatabaseObject> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                Dictionary<string, DatabaseObject> rows = Service.Current.Table(table);
                if (!rows.ContainsKey(key)) rows[key] = new DatabaseObject { Table = table, Key = key };
                return rows[key].Copy();
            }, success, error);
        }

        /// <summary>Stores a new object under the key (a fresh key when null); refuses a key in use.</summary>
        public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> success, Callback<PlayerIOError> error = null)
        {
            DatabaseObject created = (obj ?? new DatabaseObject()).Copy();
            Service.Later(() =>
            {
                Dictionary<string, DatabaseObject> rows = Service.Current.Table(table);
                // A null key gets "obj" followed by Service.Current.nextId, raised by one first.
                // The real service also picks a key when none is given.
                string k = key ?? "obj" + (++Service.Current.nextId);
                if (rows.ContainsKey(k)) throw new PlayerIOError(ErrorCode.ObjectAlreadyExists, "An object with key " + k + " already exists in " + table + ".");
                created.Table = table;
                created.Key = k;
                rows[k] = created.Copy();
                return created;
            }, success, error);
        }

        public void DeleteKeys(string table, string[] keys, Callback success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                foreach (string key in keys) Service.Current.Table(table).Remove(key);
            }, success, error);
        }
    }

    /// <summary>Typed reads shared by DatabaseObject (by property name) and DatabaseArray (by index).</summary>
    public abstract class DatabaseValues<TKey>
    {
        internal abstract bool Has(TKey key);

        internal abstract object Value(TKey key);

        object Need(TKey key)
        {
            if (!Has(key)) throw new PlayerIOError(ErrorCode.GeneralError, "No value at " + key + ".");
            return Value(key);
        }

        public string GetString(TKey key) { return Convert.ToString(Need(key), CultureInfo.InvariantCulture); }
        public string GetString(TKey key, string defaultValue) { return Has(key) ? GetString(key) : defaultValue; }
        public int GetInt(TKey key) { return Convert.ToInt32(Need(key), CultureInfo.InvariantCulture); }
        public int GetInt(TKey key, int defaultValue) { return Has(key) ? GetInt(key) : defaultValue; }
        public uint GetUInt(TKey key) { return Convert.ToUInt32(Need(key), CultureInfo.InvariantCulture); }
        public uint GetUInt(TKey key, uint defaultValue) { return Has(key) ? GetUInt(key) : defaultValue; }
        public long GetLong(TKey key) { return Convert.ToInt64(Need(key), CultureInfo.InvariantCulture); }
        public long GetLong(TKey key, long defaultValue) { return Has(key) ? GetLong(key) : defaultValue; }
        public float GetFloat(TKey key) { return Convert.ToSingle(Need(key), CultureInfo.InvariantCulture); }
        public float GetFloat(TKey key, float defaultValue) { return Has(key) ? GetFloat(key) : defaultValue; }
        public double GetDouble(TKey key) { return Convert.ToDouble(Need(key), CultureInfo.InvariantCulture); }
        public double GetDouble(TKey key, double defaultValue) { return Has(key) ? GetDouble(key) : defaultValue; }
        public bool GetBool(TKey key) { return Convert.ToBoolean(Need(key), CultureInfo.InvariantCulture); }
        public bool GetBool(TKey key, bool defaultValue) { return Has(key) ? GetBool(key) : defaultValue; }
        public DateTime GetDateTime(TKey key) { return Convert.ToDateTime(Need(key), CultureInfo.InvariantCulture); }
        public DateTime GetDateTime(TKey key, DateTime defaultValue) { return Has(key) ? GetDateTime(key) : defaultValue; }
        public DatabaseObject GetObject(TKey key) { return Has(key) ? Value(key) as DatabaseObject : null; }
        public DatabaseArray GetArray(TKey key) { return Has(key) ? Value(key) as DatabaseArray : null; }

        internal static object CopyOf(object value)
        {
            if (value is DatabaseObject o) return o.Copy();
            if (value is DatabaseArray a) return a.Copy();
            if (value is byte[] b) return b.Clone();
            return value;
        }

        /// <summary>A stored value as the service's file holds it: the name of its type, then the value.</summary>
        internal static JsonNode Write(object value)
        {
            if (value is DatabaseObject o) return new JsonObject { ["Object"] = new JsonObject(o.properties.Select(p => KeyValuePair.Create(p.Key, Write(p.Value)))) };
            if (value is DatabaseArray a) return new JsonObject { ["Array"] = new JsonArray(a.values.Select(Write).ToArray()) };
            return value == null ? null : new JsonObject { [value.GetType().FullName] = JsonSerializer.SerializeToNode(value, value.GetType()) };
        }

        /// <summary>A value written by Write, read back with its type.</summary>
        internal static object Read(JsonNode node)
        {
            if (node == null) return null;
            KeyValuePair<string, JsonNode> typed = node.AsObject().Single();
            if (typed.Key == "Object")
            {
                DatabaseObject o = new DatabaseObject();
                foreach (KeyValuePair<string, JsonNode> p in typed.Value.AsObject()) o.properties[p.Key] = Read(p.Value);
                return o;
            }
            if (typed.Key == "Array")
            {
                DatabaseArray a = new DatabaseArray();
                foreach (JsonNode v in typed.Value.AsArray()) a.values.Add(Read(v));
                return a;
            }
            return typed.Value.Deserialize(Type.GetType(typed.Key));
        }
    }

    public class DatabaseObject : DatabaseValues<string>
    {
        internal readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        /// <summary>The table and key it is stored under; null for an object not stored yet or held inside another.</summary>
        public string Table { get; internal set; }
        public string Key { get; internal set; }

        public int Count { get { return properties.Count; } }

        public bool Contains(string propertyName) { return properties.ContainsKey(propertyName); }

        /// <summary>The value of the property, or null when it has none.</summary>
        public object this[string propertyName]
        {
            get { return GetValue(propertyName); }
            set { Set(propertyName, value); }
        }

        public object GetValue(string propertyName)
        {
            object value;
            return properties.TryGetValue(propertyName, out value) ? value : null;
        }

        public DatabaseObject Set(string propertyName, object value)
        {
            properties[propertyName] = value;
            return this;
        }

        public DatabaseObject Remove(string propertyName)
        {
            properties.Remove(propertyName);
            return this;
        }

        /// <summary>Writes this object back to its table and key.</summary>
        public void Save(Callback success = null, Callback<PlayerIOError> error = null)
        {
            DatabaseObject saved = Copy();
            Service.Later(() =>
            {
                if (saved.Table == null || saved.Key == null)
                    throw new PlayerIOError(ErrorCode.GeneralError, "Only an object loaded or created in BigDB can be saved.");
                Service.Current.Table(saved.Table)[saved.Key] = saved;
            }, success, error);
        }

        internal override bool Has(string key) { return properties.ContainsKey(key); }

        internal override object Value(string key) { return properties[key]; }

        internal DatabaseObject Copy()
        {
            DatabaseObject copy = new DatabaseObject { Table = Table, Key = Key };
            foreach (KeyValuePair<string, object> p in properties) copy.properties[p.Key] = CopyOf(p.Value);
            return copy;
        }

        public override string ToString()
        {
            return "{" + string.Join(", ", properties.Select(p => p.Key + ": " + p.Value)) + "}";
        }
    }

    public class DatabaseArray : DatabaseValues<int>
    {
        internal readonly List<object> values = new List<object>();

        public int Count { get { return values.Count; } }

        public object this[int index]
        {
            get { return Has(index) ? values[index] : null; }
            set { Set(index, value); }
        }

        public DatabaseArray Add(object value)
        {
            values.Add(value);
            return this;
        }

        /// <summary>Sets the value at the index; the array grows with nulls to reach it.</summary>
        public DatabaseArray Set(int index, object value)
        {
            while (values.Count <= index) values.Add(null);
            values[index] = value;
            return this;
        }

        public DatabaseArray Remove(int index)
        {
            values.RemoveAt(index);
            return this;
        }

        internal override bool Has(int index) { return index >= 0 && index < values.Count && values[index] != null; }

        internal override object Value(int index) { return values[index]; }

        internal DatabaseArray Copy()
        {
            DatabaseArray copy = new DatabaseArray();
            foreach (object v in values) copy.values.Add(CopyOf(v));
            return copy;
        }

        public override string ToString() { return "[" + string.Join(", ", values) + "]"; }
    }
}
