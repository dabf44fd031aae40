using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server's part of a 9 ball (side pocket) game against the AI, on the client. The shooter
/// must first hit the lowest numbered ball on the table; a shot that misses it, hits nothing,
/// pots the cue ball, or after the hit pots nothing and sends no ball to a cushion is a foul, and
/// the other player gets the cue ball in hand. Potting any ball without a foul keeps the turn.
/// Potting the 9 without a foul wins; a 9 potted on a foul goes back to its spot.
/// </summary>
public class SideClientServer : ClientServerBase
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

    /// <summary>The lowest numbered ball on the table.</summary>
    int Lowest()
    {
        List<PoolBall> balls = Table.AllBallsList;
        int lowest = 9;
        for (int i = 1; i < balls.Count; i++)
        {
            if (!balls[i].ballIsOut && balls[i].ID < lowest) lowest = balls[i].ID;
        }
        return lowest;
    }

    protected override void SendTurn(bool obeyRules)
    {
        Deliver("RltCurrentPlayerAndTimeSide",
            "CurrentID", currentID,
            "ServerTime", ShotTime,
            "IsObeyRules", obeyRules,
            "IsFirstShot", firstShot,
            "NeedSelectHole", false,
            "RandNow", randNow,
            "TargetBall", Lowest());
    }

    protected override void TimedOut()
    {
        SendTurn(false);
    }

    protected override void ShotOver(int firstHit, int walls)
    {
        string shooter = currentID;
        int lowest = 9;
        List<PoolBall> balls = Table.AllBallsList;
        for (int i = 1; i < balls.Count; i++)
        {
            if ((!balls[i].ballIsOut || Potted(balls[i].ID)) && balls[i].ID < lowest) lowest = balls[i].ID;
        }
        bool foul = firstHit != lowest || Potted(0);
        if (!foul && pottedBalls.Count == 0 && walls == 0 && !firstShot) foul = true;
        if (Potted(9))
        {
            if (!foul)
            {
                GameOver(shooter);
                return;
            }
            PoolBall nine = balls[9];
            nine.PutBack(Table.FreeSpot(TableController.FootSpot));
            Table.RefreshNotInHole();
        }
        bool again = !foul && pottedBalls.Count > 0;
        if (!again) currentID = Other(shooter);
        SendTurn(!foul);
    }
}
