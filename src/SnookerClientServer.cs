using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server's part of a snooker game against the AI, on the client. Balls 1-15 are the reds
/// (1 point), 16-21 the colours yellow to black (2-7 points). The ball on is a red while reds
/// are left, after a potted red any colour, and once the reds are gone the colours in order.
/// Potting the ball on scores its value and keeps the turn; hitting a ball not on first, potting
/// one not on, potting the cue ball or hitting nothing is a foul worth at least 4 to the other
/// player, who may then ask the offender to play again. The game ends when the black goes down
/// in the end, or a player leaves; the higher score wins.
/// </summary>
public class SnookerClientServer : ClientServerBase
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

    /// <summary>Times the player asked the AI to play again after its foul.</summary>
    public int countReqGiveShot;

    /// <summary>1 a red, 0 any colour, 2..7 that colour.</summary>
    int target = 1;
    int deltaScore;
    bool resetWhite;
    /// <summary>The player who fouled last shot; null when the last shot was no foul.</summary>
    string lastFouler;
    Vector3 whiteAtShot;
    readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public override void NewGame()
    {
        base.NewGame();
        countReqGiveShot = 0;
        target = 1;
        deltaScore = 0;
        resetWhite = false;
        lastFouler = null;
        scores.Clear();
        scores[MyID] = 0;
        scores[AIID] = 0;
    }

    int RedsLeft()
    {
        int n = 0;
        List<PoolBall> balls = Table.AllBallsList;
        for (int i = 1; i < balls.Count && i <= 15; i++)
        {
            if (!balls[i].ballIsOut) n++;
        }
        return n;
    }

    int LowestColour()
    {
        List<PoolBall> balls = Table.AllBallsList;
        for (int i = 16; i < balls.Count; i++)
        {
            if (!balls[i].ballIsOut) return balls[i].ID - 14;
        }
        return 8;
    }

    static int Value(int ballID)
    {
        return ballID <= 15 ? 1 : ballID - 14;
    }

    bool IsOn(int ballID, int on)
    {
        if (on == 1) return ballID >= 1 && ballID <= 15;
        if (on == 0) return ballID >= 16;
        return ballID == on + 14;
    }

    protected override void SendTurn(bool obeyRules)
    {
        Deliver("RltSnookerScore", "FirstPlayerServerId", MyID, "Score1", scores[MyID], "Score2", scores[AIID]);
        Deliver("RltCurrentPlayerAndTimeSnooker",
            "CurrentID", currentID,
            "ServerTime", ShotTime,
            "IsObeyRules", obeyRules,
            "NeedResetWhiteBall", resetWhite,
            "IsFirstShot", firstShot,
            "RandNow", randNow,
            "TargetBall", target,
            "DeltaScore", deltaScore);
        resetWhite = false;
        deltaScore = 0;
    }

    protected override void TimedOut()
    {
        target = RedsLeft() > 0 ? 1 : LowestColour();
        SendTurn(false);
    }

    /// <summary>Where the cue ball stood when the shot was played.</summary>
    public void SyncShotBallHandler(Vector3 whiteBallPos)
    {
        whiteAtShot = whiteBallPos;
    }

    protected override void ShotOver(int firstHit, int walls)
    {
        string shooter = currentID;
        int on = target;
        bool foul = firstHit < 0 || Potted(0) || !IsOn(firstHit, on);
        int penalty = 4;
        if (firstHit > 0) penalty = Mathf.Max(penalty, Value(firstHit));
        int points = 0;
        bool pottedRed = false;
        foreach (int id in pottedBalls)
        {
            if (id == 0) continue;
            bool legal = IsOn(id, on) && (on != 0 || id == firstHit);
            if (!legal)
            {
                foul = true;
                penalty = Mathf.Max(penalty, Value(id));
            }
            else
            {
                points += Value(id);
                if (id <= 15) pottedRed = true;
            }
        }
        if (foul)
        {
            scores[Other(shooter)] += penalty;
            lastFouler = shooter;
            resetWhite = Potted(0);
            currentID = Other(shooter);
            target = RedsLeft() > 0 ? 1 : LowestColour();
            if (target > 7)
            {
                EndByScore(shooter);
                return;
            }
            SendTurn(false);
            return;
        }
        lastFouler = null;
        scores[shooter] += points;
        deltaScore = points;
        if (points > 0)
        {
            if (pottedRed) target = 0;
            else if (on == 0 || on == 1) target = RedsLeft() > 0 ? 1 : 2;
            else target = on + 1;
            if (target > 7)
            {
                EndByScore(shooter);
                return;
            }
        }
        else
        {
            currentID = Other(shooter);
            target = RedsLeft() > 0 ? 1 : (on >= 2 ? on : 2);
        }
        SendTurn(true);
    }

    void EndByScore(string lastShooter)
    {
        Deliver("RltSnookerScore", "FirstPlayerServerId", MyID, "Score1", scores[MyID], "Score2", scores[AIID]);
        string winner = scores[MyID] == scores[AIID] ? lastShooter : (scores[MyID] > scores[AIID] ? MyID : AIID);
        GameOver(winner);
    }

    /// <summary>After the other player's foul, the shooter asks them to play again.</summary>
    public void ReqGiveShotHandler()
    {
        if (Finished || lastFouler == null || lastFouler == currentID) return;
        if (currentID == MyID) countReqGiveShot++;
        currentID = lastFouler;
        lastFouler = null;
        SendTurn(true);
    }

    /// <summary>The AI gives up the game: the player wins.</summary>
    public void AILeaveRoom()
    {
        if (Finished) return;
        GameOver(MyID);
    }
}
