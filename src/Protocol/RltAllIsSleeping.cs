using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// Every ball has stopped on each player's table (SyncAllIsSleeping).
    /// </summary>
    public class RltAllIsSleeping : RltProtocolBase
    {

        public RltAllIsSleeping()
        {
        }

        public override void handler()
        {
            NewGameManager.Instance.NetWorkAllIsSleeping = true;
        }
    }
}
