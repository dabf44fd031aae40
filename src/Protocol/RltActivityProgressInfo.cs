using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The player's progress in the activities (ReqActivityProgressInfo, or a condition reward
    /// taken), as "id|count|mark#" entries.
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
            // "id|count|mark#" for each activity: the counts and rewards taken of the condition
            // activities are brought up to date, and the open activity page and the lobby's badge
            // follow them.
            foreach (string entry in (progressInfo ?? string.Empty).Split('#'))
            {
                string[] parts = entry.Split('|');
                int id;
                long count;
                int mark;
                if (parts.Length < 3 || !int.TryParse(parts[0], out id) || !long.TryParse(parts[1], out count) || !int.TryParse(parts[2], out mark) || !ActivityManager.Instance.map.ContainsKey(id))
                {
                    continue;
                }
                if (ActivityManager.Instance.map[id] is LTAchieveCondition1)
                {
                    (ActivityManager.Instance.map[id] as LTAchieveCondition1).Count = count;
                    (ActivityManager.Instance.map[id] as LTAchieveCondition1).Mark = mark;
                }
                else if (ActivityManager.Instance.map[id] is LTAchieveCondition2)
                {
                    (ActivityManager.Instance.map[id] as LTAchieveCondition2).Count = count;
                    (ActivityManager.Instance.map[id] as LTAchieveCondition2).Mark = mark;
                }
            }
            if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
            {
                (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).RefreshData();
            }
            RedIconManager.Instance.RefreshReadIconChange();
        }
    }
}
