/*
 * Brings back a 28 game already under way. Handling closes the match and lobby pop-ups, then hands
 * the whole snapshot to the 28 client's RltGoRoomGaming. serverID, coins and clientIDAndBallsID
 * arrive as strings and are passed on unparsed, while the seats, round and money values are plain
 * numbers. Compared with Rlt28GoRoomStart, it carries no countdown but adds the balls dealt, the
 * first and active seats, the round, the stake and the pot.
 */
namespace Protocol
{
    /// <summary>
    /// The table of a game already running as the player comes back: the seats and coins, the public balls dealt so far, the round, the stake, the coins in the pot, and who acts.
    /// </summary>
    public class Rlt28GoRoomGaming : RltProtocolBase
    {
        private int _currentID;
        private string _serverID;
        private string _coins;
        private string _clientIDAndBallsID;
        /// <summary>
        /// firstActID is the seat that acted first in this game, as in Rlt28StartGame, and
        /// activeClientID is the seat that acts now.
        /// </summary>
        private int _firstActID;
        private int _activeClientID;
        private int _round;
        /// <summary>
        /// The two longs differ by one letter. Per the summary, stake is the stake in play and
        /// stakes is the coins in the pot, so swapping them shows the wrong sums.
        /// </summary>
        private long _stake;
        private long _stakes;

        public Rlt28GoRoomGaming()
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

        public string coins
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

        public string clientIDAndBallsID
        {
            get
            {
                return _clientIDAndBallsID;
            }

            set
            {
                _clientIDAndBallsID = value;
            }
        }

        public int firstActID
        {
            get
            {
                return _firstActID;
            }

            set
            {
                _firstActID = value;
            }
        }

        public int activeClientID
        {
            get
            {
                return _activeClientID;
            }

            set
            {
                _activeClientID = value;
            }
        }

        public int round
        {
            get
            {
                return _round;
            }

            set
            {
                _round = value;
            }
        }

        public long stake
        {
            get
            {
                return _stake;
            }

            set
            {
                _stake = value;
            }
        }

        public long stakes
        {
            get
            {
                return _stakes;
            }

            set
            {
                _stakes = value;
            }
        }

        /// <summary>
        /// The table takes the place of the lobby's 28 screens.
        /// </summary>
        public override void handler()
        {
            // The match pop-up and the 28 lobby pop-up are both removed before RltGoRoomGaming
            // runs, so the table is built with neither left on screen.
            UIManager.Instance.DestroyUI("PopUp28PointMatchUI");
            UIManager.Instance.DestroyUI("PopUp28PointUI");
            TwentyEightClient.instance.RltGoRoomGaming(this);
        }
    }
}
