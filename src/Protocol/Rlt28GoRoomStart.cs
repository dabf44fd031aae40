namespace Protocol
{
    /// <summary>
    /// The table as the player sits down: the player's seat, each seat's server id and coins, and the seconds left before the game starts (negative for none).
    /// </summary>
    public class Rlt28GoRoomStart : RltProtocolBase
    {
        private int _currentID;
        private string _serverID;
        private string _coins;
        private float _remainTime;

        public Rlt28GoRoomStart()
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

        public float remainTime
        {
            get
            {
                return _remainTime;
            }

            set
            {
                _remainTime = value;
            }
        }

        /// <summary>
        /// The table takes the place of the lobby's 28 screens.
        /// </summary>
        public override void handler()
        {
            UIManager.Instance.DestroyUI("PopUp28PointMatchUI");
            UIManager.Instance.DestroyUI("PopUp28PointUI");
            TwentyEightClient.instance.RltGoRoomStart(this);
        }
    }
}
