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
        /// Does nothing when the message arrives.
        /// </summary>
        public override void handler()
        {

        }
    }
}
