/*
 * Records a successful rank reward claim for the current week and closes the reward popup if it is
 * open.
 */
using UnityEngine;

namespace Protocol
{
    public class RltRankReward : RltProtocolBase
    {
        private bool success;
        private int rankType;

        public RltRankReward()
        {

        }

        public bool Success
        {
            get
            {
                return success;
            }

            set
            {
                success = value;
            }
        }

        public int RankType
        {
            get
            {
                return rankType;
            }

            set
            {
                rankType = value;
            }
        }

        public override void handler()
        {

            Debug.Log("RltRankReward:"+success);
            // A failed claim ends after the log line, leaving the week records and the popup as
            // they were.
            if (success)
            {

                int number = WorldRankManager.Instance.GetThisWeekNumber();
                // RankType 0 marks the world reward as claimed for this week and 1 the country
                // reward; other values update neither, though the popup is still refreshed.
                if (rankType==0)
                {
                    PlayerDataManager.Instance.currRoledata.userbase.GotWeek = number;
                }
                else if (rankType==1)
                {
                    PlayerDataManager.Instance.currRoledata.userbase.GotCountryWeek = number;
                }

                // The claim button is refreshed before the popup is closed.
                if (UIManager.Instance.ContainsUI("PopupRankRewardUI"))
                {
                    (UIManager.Instance.GetUI("PopupRankRewardUI") as PopupRankRewardUI).RefresCliamBtn();
                    (UIManager.Instance.GetUI("PopupRankRewardUI") as PopupRankRewardUI).OnPressCloseHandler();
                }
                
            }

        }
    }
}
