using UnityEngine;

public class SideClientServer
{
    static SideClientServer instance;

    public static SideClientServer Instance
    {
        get
        {
            if (instance == null) instance = new SideClientServer();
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
}
