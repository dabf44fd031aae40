using UnityEngine;

public class ClientServer
{
    static ClientServer instance;

    public static ClientServer Instance
    {
        get
        {
            if (instance == null) instance = new ClientServer();
            return instance;
        }
    }

    public int RoomID;
    public bool Finished;

    public bool IsAI()
    {
        return true;
    }

    public void PlayTimeOut(bool start)
    {
    }

    public void SyncBallPosHandler(bool changeTurn, object[] para)
    {
    }

    public void SyncInHoleHandler(int holeID, int ballID)
    {
    }

    public void ReqSelectHoleHandler(int holeID)
    {
    }
}
