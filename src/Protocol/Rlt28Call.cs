/*
 * Holds the server's report of one seat's call. Once handled, it gives the whole message to the 28
 * client's RltCall. Every property is a plain get/set with no checks, so any value the message
 * carries reaches the client unchanged.
 */
namespace Protocol
{
    /// <summary>
    /// A seat called: the coins it put in, the public ball it took (0 for none) and whether it went all in.
    /// </summary>
    public class Rlt28Call : RltProtocolBase
    {
        private int _focusID;
        private long _coins;
        private int _ballID;
        private bool _isALLIN;

        public Rlt28Call()
        {
        }

        public int focusID
        {
            get
            {
                return _focusID;
            }

            set
            {
                _focusID = value;
            }
        }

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

        public int ballID
        {
            get
            {
                return _ballID;
            }

            set
            {
                _ballID = value;
            }
        }

        public bool isALLIN
        {
            get
            {
                return _isALLIN;
            }

            set
            {
                _isALLIN = value;
            }
        }

        public override void handler()
        {
            // This is the only work done here. TwentyEightClient.instance is used with no null
            // check, so handling throws if the client does not exist yet.
            TwentyEightClient.instance.RltCall(this);
        }
    }
}
