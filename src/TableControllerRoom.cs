/// <summary>The table's requests to the match room, through the room session.</summary>
public partial class TableController
{
    partial void SendToRoom(ReqProtocolBase req, ref bool sent)
    {
        if (PlayerIORoomSessionManager.Instance == null) return;
        PlayerIORoomSessionManager.Instance.SendMsg(req);
        sent = true;
    }
}
