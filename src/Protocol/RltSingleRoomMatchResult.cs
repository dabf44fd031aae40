using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The result of a match search: the room's entry fee (0: the fee of the room chosen), and 'Faild' when no player was found.
    /// </summary>
    public class RltSingleRoomMatchResult : RltProtocolBase
    {
        private long entryFee;
        private string rlt;

        public RltSingleRoomMatchResult()
        {
        }

        public long EntryFee
        {
            get
            {
                return entryFee;
            }

            set
            {
                entryFee = value;
            }
        }

        public string Rlt
        {
            get
            {
                return rlt;
            }

            set
            {
                rlt = value;
            }
        }

        public override void handler()
        {
            if (!UIManager.Instance.ContainsUI("RoleMatchingUI"))
            {
                return;
            }
            RoleMatchingUI ui = UIManager.Instance.GetUI("RoleMatchingUI") as RoleMatchingUI;
            ui.SetEntryFee(entryFee);
            // No player was found ("Faild", also what the client fakes on a long win streak or a
            // network issue): the match is played against the computer, shown as the opponent;
            // the server hears of it when the game starts (ClientServerBase.PlayTimeOut).
            if (rlt == "Faild")
            {
                NewGameManager.Instance.PlayWithAI = true;
                PlayerDataManager.Instance.netWorkRoledata = ClientServer.NewAIRole();
                ui.InitRole2Info(PlayerDataManager.Instance.netWorkRoledata.userbase.NickName, PlayerDataManager.Instance.netWorkRoledata.userbase.Level.ToString());
            }
        }
    }
}
