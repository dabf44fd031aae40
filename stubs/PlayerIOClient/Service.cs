// Stand-in for the PlayerIO service itself, in process: accounts, BigDB tables, achievements and
// rooms. A server keeps its data: the service of a world keeps its accounts, tables, achievement
// progress and keys in a file in the world's data folder, beside the PlayerPrefs. It loads that file
// when it starts, holding the game's server-side setup (GameServer.ServerSetup) only where the file
// holds nothing, and writes it on the frame after it was used and when the world ends (a reset or
// the program's exit). Rooms are not kept.
// Requests are answered on the main thread at the start of a later frame (Engine.Post), never
// inside the call that made them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;

namespace PlayerIOClient
{
    internal class Account
    {
        public string userId, password, email;
    }

    internal class Service
    {
        static Service current;

        static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { IncludeFields = true };

        static Service()
        {
            Engine.Resetting += () =>
            {
                if (current != null) current.Save();
                current = null;
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if (current != null) current.Save(); };
        }

        /// <summary>What the file keeps: all but the rooms and the achievements that the setup defines.</summary>
        class Kept
        {
            public int nextId;
            public List<Account> accounts;
            public Dictionary<string, Dictionary<string, JsonNode>> tables;
            public Dictionary<string, List<Achievement>> progress;
        }

        readonly string file = Path.Combine(Application.persistentDataPath, "PlayerIO.json");
        bool saveDue;

        public readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        public readonly Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
        /// <summary>The achievements every user has, in order, with no progress.</summary>
        public readonly List<Achievement> achievements = new List<Achievement>();
        public readonly Dictionary<string, Dictionary<string, Achievement>> progress = new Dictionary<string, Dictionary<string, Achievement>>();
        public readonly Dictionary<string, RoomHandler> rooms = new Dictionary<string, RoomHandler>();
        public int nextId;

        public static Service Current
        {
            get
            {
                if (current == null)
                {
                    ServerSetup.Start(current = new Service());
                    current.Load();
                }
                if (!current.saveDue)
                {
                    current.saveDue = true;
                    Engine.Post(current.Save);
                }
                return current;
            }
        }

        /// <summary>Takes in what the file kept, over the setup.</summary>
        void Load()
        {
            if (!File.Exists(file)) return;
            Kept kept = JsonSerializer.Deserialize<Kept>(File.ReadAllText(file), fileOptions);
            nextId = kept.nextId;
            foreach (Account account in kept.accounts) accounts[account.userId] = account;
            foreach (KeyValuePair<string, Dictionary<string, JsonNode>> table in kept.tables)
                foreach (KeyValuePair<string, JsonNode> row in table.Value)
                {
                    DatabaseObject obj = (DatabaseObject)DatabaseObject.Read(row.Value);
                    obj.Table = table.Key;
                    obj.Key = row.Key;
                    Table(table.Key)[row.Key] = obj;
                }
            foreach (KeyValuePair<string, List<Achievement>> mine in kept.progress)
                progress[mine.Key] = mine.Value.ToDictionary(a => a.Id);
        }

        void Save()
        {
            saveDue = false;
            Kept kept = new Kept
            {
                nextId = nextId,
                accounts = accounts.Values.ToList(),
                tables = tables.ToDictionary(t => t.Key, t => t.Value.ToDictionary(row => row.Key, row => DatabaseObject.Write(row.Value))),
                progress = progress.ToDictionary(p => p.Key, p => p.Value.Values.ToList()),
            };
            File.WriteAllText(file, JsonSerializer.Serialize(kept, fileOptions));
        }

        /// <summary>Runs the work on a later frame, then hands its result to success, or its PlayerIOError to error.</summary>
        public static void Later<T>(Func<T> work, Callback<T> success, Callback<PlayerIOError> error)
        {
            Engine.Post(() =>
            {
                T result;
                try
                {
                    result = work();
                }
                catch (PlayerIOError e)
                {
                    if (error != null) error(e);
                    else Debug.LogException(e);
                    return;
                }
                if (success != null) success(result);
            });
        }

        public static void Later(Action work, Callback success, Callback<PlayerIOError> error)
        {
            Later(() => { work(); return true; }, done => { if (success != null) success(); }, error);
        }

        public Dictionary<string, DatabaseObject> Table(string name)
        {
            Dictionary<string, DatabaseObject> table;
            if (!tables.TryGetValue(name, out table)) tables[name] = table = new Dictionary<string, DatabaseObject>();
            return table;
        }

        /// <summary>The user's achievements, all of them, in the order they were defined.</summary>
        public Achievement[] AchievementsOf(string userId)
        {
            Dictionary<string, Achievement> mine;
            if (!progress.TryGetValue(userId, out mine)) progress[userId] = mine = new Dictionary<string, Achievement>();
            foreach (Achievement a in achievements)
                if (!mine.ContainsKey(a.Id)) mine[a.Id] = a.Copy();
            return achievements.Select(a => mine[a.Id]).ToArray();
        }

        /// <summary>Adds an achievement that every user has, with its goal.</summary>
        public void DefineAchievement(string id, string title, string description, int goal)
        {
            achievements.Add(new Achievement { Id = id, Title = title, Description = description, ProgressGoal = goal });
        }

        /// <summary>Sets a user's progress on an achievement, kept within 0 and the goal.</summary>
        public Achievement SetProgress(string userId, string achievementId, int value)
        {
            Achievement a = AchievementsOf(userId).FirstOrDefault(x => x.Id == achievementId);
            if (a == null) throw new PlayerIOError(ErrorCode.GeneralError, "Unknown achievement: " + achievementId);
            a.Progress = Math.Max(0, Math.Min(a.ProgressGoal, value));
            a.LastUpdated = DateTime.Now;
            return a.Copy();
        }
    }
}
