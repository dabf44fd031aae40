using System.Collections.Generic;
using UnityEngine;

/// <summary>The pool table of a match scene: its balls, pockets, cue and AIs.</summary>
public partial class TableController : MonoBehaviour
{
    public List<PoolBall> AllBallsList = new List<PoolBall>();
    public List<PoolBall> NotInHoleBallsList = new List<PoolBall>();
    public List<PoolBall> TurnColorBallsInHoleList = new List<PoolBall>();
    public NewCueController CueController;
    public bool IsMoveWhiteBall;

    public AI.EightBallAI eightBallAI;
    public AI.SnookerAI snookerAI;
    public AI.NineBallsAI _9ballAI;

    public void PutColorBallsBackToTheDefaultPosition()
    {
    }

    public void SetWhiteBallPosFromServer(Vector3 position)
    {
    }
}
