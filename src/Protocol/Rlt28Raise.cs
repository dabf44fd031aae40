/*
 * Reports a raise at a 28 table: handling passes the message to RltRaise, with the seat, the new
 * stake and the public ball taken.
 */
namespace Protocol
{
    /// <summary>
    /// A seat raised the stake to this value, taking the public ball (0 for none).
    /// </summary>
    public class Rlt28Raise : RltProtocolBase
    {
        private int _focusID;
        private long _stake;
        private int _ballID;

        public Rlt28Raise()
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

        /// <summary>
        /// This is the new level the stake was raised to, not the amount added, matching the value
        /// Req28Raise sends.
        /// </summary>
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

        public override void handler()
        {
            TwentyEightClient.instance.RltRaise(this);
        }
    }
}
