/*
 * Seats a newcomer at a 28 table: handling passes the message to RltPlayerComeIn, carrying the
 * seat number, the player's server id and a single long of coins.
 */
namespace Protocol
{
    /// <summary>
    /// A player sat down at the seat.
    /// </summary>
    public class Rlt28PlayerComeIn : RltProtocolBase
    {
        private int _clientID;
        private string _serverID;
        private long _coins;

        public Rlt28PlayerComeIn()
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

        public string serverID
        {
            get
            {
                return _serverID;
            }

            set
            {
                _serverID = value;
            }
        }

        /// <summary>
        /// Unlike the coins string of Rlt28GoRoomStart, which covers every seat, this is one long
        /// for the one seat that filled.
        /// </summary>
        public long coins
        {
            get
            {
                return _coins;
            }

            set
            {
                _coins = value;
            }
        }

        public override void handler()
        {
            TwentyEightClient.instance.RltPlayerComeIn(this);
        }
    }
}
