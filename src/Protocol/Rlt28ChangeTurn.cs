/*
 * Tells the 28 client whose turn it is: handling passes the message to RltChangeTurn with
 * currentID as the seat, and nothing here checks that the seat exists.
 */
namespace Protocol
{
    /// <summary>
    /// The seat whose turn it is now.
    /// </summary>
    public class Rlt28ChangeTurn : RltProtocolBase
    {
        private int _currentID;

        public Rlt28ChangeTurn()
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
            TwentyEightClient.instance.RltChangeTurn(this);
        }
    }
}
