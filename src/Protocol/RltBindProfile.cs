using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The result of binding the profile to an account (ReqBindProfile).
    /// </summary>
    public class RltBindProfile : RltProtocolBase
    {
        private bool success;

        public RltBindProfile()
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

        public override void handler()
        {
            // The guest's profile now belongs to the Facebook account, and takes its name and picture.
            if (success)
            {
                PlayerDataManager.Instance.currRoledata.userbase.Fb = true;
                FacebookHandler.Instance.GetProfile();
            }
            else
            {
                LogHelper.Instance.Log("BindProfile failed");
            }
        }
    }
}
