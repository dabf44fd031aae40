using PlayerIOClient;
using System.Collections.Generic;

namespace Protocol
{
    public class RltOthersAchievements : RltProtocolBase
    {
        List<string> CompeletedAchievementsIdList;
        /// <summary>
        /// Reads every field of the message as a string, in order, to form the list of completed
        /// achievement IDs.
        /// </summary>
        public RltOthersAchievements(Message msg)
        {
            CompeletedAchievementsIdList = new List<string>();
            for (uint j = 0; j < msg.Count; j++)
            {
                CompeletedAchievementsIdList.Add(msg.GetString(j));
            }
        }

        /// <summary>
        /// The open profile shows how many of the game's achievements the player has completed,
        /// counted as the achievements screen counts them, without "fledging".
        /// </summary>
        public override void handler()
        {
            if (!UIManager.Instance.ContainsUI("PopupRoleInfo"))
            {
                return;
            }
            PopupRoleInfo info = UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo;
            info.CurrNum.text = CompeletedAchievementsIdList.FindAll(id => id != "fledging").Count.ToString();
            // The total is the game's list less "fledging", as one's own profile counts it.
            info.MaxNum.text = "/" + (DataManager.Instance.Client.Achievements.MyAchievements.Length - 1);
        }
    }
}
