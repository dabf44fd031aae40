using PlayerIOClient;

namespace Protocol
{
    /// <summary>
    /// The winner shows its balls to the table.
    /// </summary>
    public class Req28ShowScore : ReqProtocolBase
    {
        public Req28ShowScore()
        {
        }

        public override void SendMsg(PlayerIOClient.Connection connection)
        {
            connection.Send(MsgType.Req28ShowScore.ToString(), new object[] {
            });
        }
    }
}
