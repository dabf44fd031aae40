namespace Protocol
{
    /// <summary>
    /// A game starts: the player's own hidden ball and the seat that acts first.
    /// </summary>
    public class Rlt28StartGame : RltProtocolBase
    {
        private int _hideBallID;
        private int _firstActID;

        public Rlt28StartGame()
        {
        }

        public int hideBallID
        {
            get
            {
                return _hideBallID;
            }

            set
            {
                _hideBallID = value;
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

        public override void handler()
        {
            TwentyEightClient.instance.RltStartGame(this);
        }
    }
}
