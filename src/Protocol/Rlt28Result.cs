namespace Protocol
{
    /// <summary>
    /// The end of a game: the winner's seat, each seat's change of coins and each seat's score (public and hidden balls).
    /// </summary>
    public class Rlt28Result : RltProtocolBase
    {
        private int _winnerID;
        private string _winCoins;
        private string _everyCount;

        public Rlt28Result()
        {
        }

        public int winnerID
        {
            get
            {
                return _winnerID;
            }

            set
            {
                _winnerID = value;
            }
        }

        public string winCoins
        {
            get
            {
                return _winCoins;
            }

            set
            {
                _winCoins = value;
            }
        }

        public string everyCount
        {
            get
            {
                return _everyCount;
            }

            set
            {
                _everyCount = value;
            }
        }

        public override void handler()
        {
            TwentyEightClient.instance.RltResult(this);
        }
    }
}
