/*
 * Answers Req28ShowScore: handling passes the winner's hidden ball to RltShowScore. Rlt28StartGame
 * gives each player only its own hidden ball, so this is how the others learn it.
 */
namespace Protocol
{
    /// <summary>
    /// The winner showed its balls: its hidden ball.
    /// </summary>
    public class Rlt28ShowScore : RltProtocolBase
    {
        private int _hideBallID;

        public Rlt28ShowScore()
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

        public override void handler()
        {
            TwentyEightClient.instance.RltShowScore(this);
        }
    }
}
