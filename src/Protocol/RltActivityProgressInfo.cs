using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The player's progress in the activities (ReqActivityProgressInfo), as "id|count#" entries.
    /// </summary>
    public class RltActivityProgressInfo : RltProtocolBase
    {
        private string progressInfo;

        public RltActivityProgressInfo()
        {
        }

        public string ProgressInfo
        {
            get
            {
                return progressInfo;
            }

            set
            {
                progressInfo = value;
            }
        }

        public override void handler()
        {
            // "id|count#" for each activity: the counts of the condition activities are brought
            // up to date.
            foreach (string entry in (progressInfo ?? string.Empty).Split('#'))
            {
                string[] parts = entry.Split('|');
                int id;
                long count;
                if (parts.Length < 2 || !int.TryParse(parts[0], out id) || !long.TryParse(parts[1], out count) || !ActivityManager.Instance.map.ContainsKey(id))
                {
                    continue;
                }
                if (ActivityManager.Instance.map[id] is LTAchieveCondition1)
                {
                    (ActivityManager.Instance.map[id] as LTAchieveCondition1).Count = count;
                }
                else if (ActivityManager.Instance.map[id] is LTAchieveCondition2)
                {
                    (ActivityManager.Instance.map[id] as LTAchieveCondition2).Count = count;
                }
            }
        }
    }
}
