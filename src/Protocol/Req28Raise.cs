using PlayerIOClient;

namespace Protocol
{
    /// <summary>
    /// Raises the stake to this value, taking a public ball or not.
    /// </summary>
    public class Req28Raise : ReqProtocolBase
    {
        private long stake;
        private bool getBall;

        public Req28Raise(long stake, bool getBall)
        {
            this.stake = stake;
            this.getBall = getBall;
        }

        public override void SendMsg(PlayerIOClient.Connection connection)
        {
            connection.Send(MsgType.Req28Raise.ToString(), new object[] {
                stake,
                getBall
            });
        }
    }
}
