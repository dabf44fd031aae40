using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The result of a sign-in (ReqSign); the reward itself comes in RltGotAssets.
    /// </summary>
    public class Rlt7DaysSign : RltProtocolBase
    {
        private bool success;
        private string signFlagInfo;

        public Rlt7DaysSign()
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

        public string SignFlagInfo
        {
            get
            {
                return signFlagInfo;
            }

            set
            {
                signFlagInfo = value;
            }
        }

        public override void handler()
        {
            // A day already signed is answered with the flag that a make-up sign needs; it is
            // kept for the player.
            if (!success && !string.IsNullOrEmpty(signFlagInfo))
            {
                PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "SignFlagInfo", signFlagInfo);
            }
            else if (success)
            {
                PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignLasetTime = TimeManager.Instance.ServerTime;
            }
        }
    }
}
