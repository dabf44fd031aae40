using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The player's progress in the condition activities (ReqActivityProgressInfo).
    /// </summary>
    public class RltActivityProgressInfo : RltProtocolBase
    {
        private string progressInfo;

        public RltActivityProgressInfo()
        {
        }

        /// <summary>
        /// The last progress the server sent, "id|count#" for each condition activity.
        /// </summary>
        public static string Info = string.Empty;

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
            Info = progressInfo;
            LogHelper.Instance.Log("activity progress: " + progressInfo);
        }
    }
}
