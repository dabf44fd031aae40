/*
 * Reports a fold to the 28 client: handling passes the message to RltFold, and currentID, taken as
 * is, names the seat that is out of this game.
 */
namespace Protocol
{
    /// <summary>
    /// The seat folded.
    /// </summary>
    public class Rlt28Fold : RltProtocolBase
    {
        private int _currentID;

        public Rlt28Fold()
        {
        }

        public int currentID
        {
            get
            {
                return _currentID;
            }

            set
            {
                _currentID = value;
            }
        }

        public override void handler()
        {
            TwentyEightClient.instance.RltFold(this);
        }
    }
}
