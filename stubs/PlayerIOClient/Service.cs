// Stand-in for the PlayerIO service itself, in process: accounts, BigDB tables, achievements and
// rooms. Its state belongs to the engine's world: a world reset starts a fresh service, holding the
// game's server-side setup (GameServer.ServerSetup).
// Requests are answered on the main thread at the start of a later frame (Engine.Post), never
// inside the call that made them.
using System;
using System.Collections.Generic;
using System.Linq;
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

        static Service() { Engine.Resetting += () => current = null; }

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
                if (current == null) ServerSetup.Start(current = new Service());
                return current;
            }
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
