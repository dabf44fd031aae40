/*
 * Reloads the player's coin assets from the server for the current server ID, logging a marker
 * line on success and the error on failure.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol
{
    public class RltInitialCoinsSuccess : RltProtocolBase
    {
        public override void handler()
        {
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
            {
                LogHelper.Instance.Log("---------------");
            }, delegate (PlayerIOError value)
            {
                LogHelper.Instance.Log("---------------" + value);
            });
        }
    }
}
