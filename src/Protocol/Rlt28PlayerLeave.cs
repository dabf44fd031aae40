/*
 * Frees a seat at a 28 table: handling passes the message to RltPlayerLeave, where clientID, taken
 * with no check, names the seat whose player left.
 */
namespace Protocol
{
    /// <summary>
    /// The player at the seat left.
    /// </summary>
    public class Rlt28PlayerLeave : RltProtocolBase
    {
        private int _clientID;

        public Rlt28PlayerLeave()
        {
        }

        public int clientID
        {
            get
            {
                return _clientID;
            }

            set
            {
                _clientID = value;
            }
        }

        public override void handler()
        {
            TwentyEightClient.instance.RltPlayerLeave(this);
        }
    }
}
