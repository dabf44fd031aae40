/*
 * Receives the opponent's user id, records it on netWorkRoledata and loads that user's profile.
 * When the profile has loaded, selected fields are copied into the opponent's userbase. Then
 * either the matching screen shows the opponent, or the scene for the current online game type is
 * loaded. In both branches the local player starts without the turn.
 */
using Protocol;
using PlayerIOClient;

namespace Protocol
{
    public class RltEnemyUserID : RltProtocolBase
    {
        public string userID;

        public RltEnemyUserID() { }

        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        public override void handler()
        {
            UserBase temp = new UserBase();
            // serverID is set at once, before the profile load finishes; the profile fields are
            // filled only in the callback.
            PlayerDataManager.Instance.netWorkRoledata.serverID = userID;
            temp.Load(userID, () =>
            {
                PlayerDataManager.Instance.netWorkRoledata.userbase.NickName = temp.NickName;
                PlayerDataManager.Instance.netWorkRoledata.userbase.Level = temp.Level;
                PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl = temp.IconUrl;
                PlayerDataManager.Instance.netWorkRoledata.userbase.UsingCue = temp.UsingCue;

                PlayerDataManager.Instance.netWorkRoledata.userbase.Country = temp.Country;
                PlayerDataManager.Instance.netWorkRoledata.userbase.Week1 = temp.Week1;
                PlayerDataManager.Instance.netWorkRoledata.userbase.Week2 = temp.Week2;
                PlayerDataManager.Instance.netWorkRoledata.userbase.Winnings1 = temp.Winnings1;
                PlayerDataManager.Instance.netWorkRoledata.userbase.Winnings2 = temp.Winnings2;

                LogHelper.Instance.Log("NickName:" + temp.NickName);
                if (UIManager.Instance.ContainsUI("RoleMatchingUI"))
                {
                    ((RoleMatchingUI)UIManager.Instance.GetUI("RoleMatchingUI")).InitRole2Info(temp.NickName, temp.Level.ToString());
                    DataManager.Instance.IsMyTurn = false;
                }
                else
                {
					// Only the three online modes below have a scene; any other GameType loads
					// nothing but still clears IsMyTurn. Each scene load runs
					// AchievementManager.InitPerGame(false) when it is done.
					if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker)
					{
						GameScenesManager.Instance.LoadScene ("Snooker",()=>{AchievementManager.Instance.InitPerGame(false);});
					}
					else if(DataManager.Instance.GameType == GameType.SingleOnline8Ball)
					{						
						GameScenesManager.Instance.LoadScene ("PhysicsTest",()=>{AchievementManager.Instance.InitPerGame(false);});
					}
					else if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
					{						
						GameScenesManager.Instance.LoadScene ("SideScene",()=>{AchievementManager.Instance.InitPerGame(false);});
					}
                    DataManager.Instance.IsMyTurn = false;
                }

            }, null, true);

            // This log may run before the profile callback.
            LogHelper.Instance.Log("EnemyUserID:" + userID);
        }


    }

}
