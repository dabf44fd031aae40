using PlayerIOClient;

namespace Protocol
{
    /// <summary>
    /// Calls the stake: the coins put in, whether they are all the player has, and whether the player takes a public ball.
    /// </summary>
    public class Req28Call : ReqProtocolBase
    {
        private long coins;
        private bool isALLIN;
        private bool getBall;

        public Req28Call(long coins, bool isALLIN, bool getBall)
        {
            this.coins = coins;
            this.isALLIN = isALLIN;
            this.getBall = getBall;
        }

        public override void SendMsg(PlayerIOClient.Connection connection)
        {
            connection.Send(MsgType.Req28Call.ToString(), new object[] {
                coins,
                isALLIN,
                getBall
            });
        }
    }
}
