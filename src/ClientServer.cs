using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server's part of an 8 ball game against the AI, on the client. The breaker's table is
/// open until a player legally pots a ball: that ball's group (1-7 small, 9-15 big) is theirs.
/// A shot is a foul when it hits nothing, pots the cue ball, first hits a ball not of the
/// shooter's group (the 8 while it is not theirs yet), or after the first hit pots nothing and
/// sends no ball to a cushion. A foul gives the other player the cue ball in hand. A shooter who
/// legally pots a ball of theirs shoots again. The shooter whose group is cleared calls a pocket
/// for the 8: potting it there without a foul wins; potting the 8 at any other time loses.
/// </summary>
public class ClientServer : ClientServerBase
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

    /// <summary>The player who has the small balls; null while the table is open.</summary>
    string smallOwner;
    int calledHole = -1;

    public override void NewGame()
    {
        base.NewGame();
        smallOwner = null;
        calledHole = -1;
    }

    /// <summary>The shooter has called the pocket for the 8.</summary>
    public void ReqSelectHoleHandler(int holeID)
    {
        if (Finished) return;
        calledHole = holeID;
        Deliver("RltSelectHole", "HoleID", holeID);
    }

    /// <summary>-1 the player has the small balls, 1 the big ones, 0 open table.</summary>
    int GroupOf(string id)
    {
        if (smallOwner == null) return 0;
        return smallOwner == id ? -1 : 1;
    }

    /// <summary>Whether the group's balls were all down before the running shot.</summary>
    bool Cleared(int group, bool countThisShot)
    {
        if (group == 0) return false;
        List<PoolBall> balls = Table.AllBallsList;
        for (int i = 1; i < balls.Count; i++)
        {
            PoolBall b = balls[i];
            if (b.ID == 8 || (b.ID - 8) * group <= 0) continue;
            if (!b.ballIsOut) return false;
            if (!countThisShot && Potted(b.ID)) return false;
        }
        return true;
    }

    protected override void SendTurn(bool obeyRules)
    {
        bool selectHole = Cleared(GroupOf(currentID), true) && !Table.AllBallsList[8].ballIsOut;
        calledHole = -1;
        Deliver("RltCurrentPlayerAndTime",
            "CurrentID", currentID,
            "ServerTime", ShotTime,
            "IsObeyRules", obeyRules,
            "IsFirstShot", firstShot,
            "NeedSelectHole", selectHole,
            "RandNow", randNow);
    }

    protected override void TimedOut()
    {
        SendTurn(false);
    }

    protected override void ShotOver(int firstHit, int walls)
    {
        string shooter = currentID;
        int group = GroupOf(shooter);
        bool onEight = Cleared(group, false);
        bool foul = false;
        if (firstHit < 0 || Potted(0))
        {
            foul = true;
        }
        else if (onEight)
        {
            foul = firstHit != 8;
        }
        else if (group == 0)
        {
            foul = firstHit == 8;
        }
        else
        {
            foul = firstHit == 8 || (firstHit - 8) * group < 0;
        }
        if (!foul && pottedBalls.Count == 0 && walls == 0 && !firstShot)
        {
            foul = true;
        }

        if (Potted(8))
        {
            int hole = pottedHoles[pottedBalls.IndexOf(8)];
            bool won = onEight && !foul && (calledHole < 0 || hole == calledHole);
            GameOver(won ? shooter : Other(shooter));
            return;
        }

        // The first legal pot on an open table gives the shooter that ball's group.
        if (!foul && group == 0)
        {
            foreach (int id in pottedBalls)
            {
                if (id == 0 || id == 8) continue;
                smallOwner = id < 8 ? shooter : Other(shooter);
                group = GroupOf(shooter);
                Deliver("RltTargetBall", "SID", shooter, "IsSmallNumberBall", id < 8);
                break;
            }
        }

        bool again = false;
        if (!foul)
        {
            foreach (int id in pottedBalls)
            {
                if (id != 0 && id != 8 && (group == 0 || (id - 8) * group > 0)) again = true;
            }
        }
        if (!again) currentID = Other(shooter);
        SendTurn(!foul);
    }
}
