/*
 * Handles the login reply by only logging the suid field it carries.
 */
namespace Protocol
{
    public class RltLogin : RltProtocolBase
    {
        public string suid;

        public RltLogin()
        {
        }

        public override void handler()
        {
            LogHelper.Instance.Log(suid);
        }
    }
}
