// Stand-in for the PlayerIO client's achievements: the user's list as last refreshed from the
// service, and the progress calls that change the stored values.
using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace PlayerIOClient
{
    public class Achievement
    {
        [JsonInclude] public string Id { get; internal set; }
        [JsonInclude] public string Title { get; internal set; }
        [JsonInclude] public string Description { get; internal set; }
        [JsonInclude] public int Progress { get; internal set; }
        [JsonInclude] public int ProgressGoal { get; internal set; }
        [JsonInclude] public DateTime LastUpdated { get; internal set; }

        public bool Completed { get { return Progress >= ProgressGoal; } }

        public double ProgressRatio { get { return ProgressGoal > 0 ? (double)Progress / ProgressGoal : 1.0; } }

        internal Achievement Copy() { return (Achievement)MemberwiseClone(); }
    }

    public class Achievements
    {
        readonly string userId;

        internal Achievements(string userId)
        {
            this.userId = userId;
            MyAchievements = new Achievement[0];
        }

        /// <summary>The user's achievements as of the last refresh or progress call.</summary>
        public Achievement[] MyAchievements { get; private set; }

        public Achievement Get(string achievementId)
        {
            return MyAchievements.FirstOrDefault(a => a.Id == achievementId);
        }

        public void Refresh(Callback success, Callback<PlayerIOError> error = null)
        {
            // The real Refresh fetches the user's achievements from the PlayerIO service. Here
            // Keep(null) only copies again what Service.Current already holds for this user.
            Service.Later(() => { Keep(null); }, success, error);
        }

        public void ProgressSet(string achievementId, int progress, Callback<Achievement> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() => Keep(Service.Current.SetProgress(userId, achievementId, progress)), success, error);
        }

        public void ProgressAdd(string achievementId, int progressDelta, Callback<Achievement> success, Callback<PlayerIOError> error = null)
        {
            Service.Later(() =>
            {
                Achievement stored = Service.Current.AchievementsOf(userId).FirstOrDefault(a => a.Id == achievementId);
                int now = stored == null ? 0 : stored.Progress;
                return Keep(Service.Current.SetProgress(userId, achievementId, now + progressDelta));
            }, success, error);
        }

        /// <summary>Reloads MyAchievements after a change and hands the changed one on.</summary>
        Achievement Keep(Achievement changed)
        {
            MyAchievements = Service.Current.AchievementsOf(userId).Select(a => a.Copy()).ToArray();
            return changed;
        }
    }
}
