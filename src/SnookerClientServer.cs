using UnityEngine;

public class SnookerClientServer
{
    static SnookerClientServer instance;

    public static SnookerClientServer Instance
    {
        get
        {
            if (instance == null) instance = new SnookerClientServer();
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

    public int countReqGiveShot;

    public void AILeaveRoom()
    {
    }

    public void ReqGiveShotHandler()
    {
    }

    public void SyncShotBallHandler(Vector3 whiteBallPos)
    {
    }
}
