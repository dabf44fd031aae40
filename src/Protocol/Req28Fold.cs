using PlayerIOClient;

namespace Protocol
{
    /// <summary>
    /// Folds: the player is out of this game.
    /// </summary>
    public class Req28Fold : ReqProtocolBase
    {
        public Req28Fold()
        {
        }

        public override void SendMsg(PlayerIOClient.Connection connection)
        {
            connection.Send(MsgType.Req28Fold.ToString(), new object[] {
            });
        }
    }
}
