/*
 * Runs a nine-ball opponent AI that registers its shot solvers in a fixed order and aims at one
 * ball chosen by ID. Its update step leaves the room after a wait once the shot-request counter
 * reaches four, and an ID above nine raises OutOfRangeException.
 */
using UnityEngine;
using System.Collections;

namespace AI
{
    public class NineBallsAI : AIBase
    {

        protected override void InitAiLogicSolversList()
        {
            AiLogicSolvers.Add(new SnookerMoveWhiteBallSolver(this));
            AiLogicSolvers.Add(new NormalShotSolver(this));
            AiLogicSolvers.Add(new MagicShotSolver(this));
            AiLogicSolvers.Add(new UnlockSnookerSolver(this));
            AiLogicSolvers.Add(new WorstSolver(this));
        }

        protected override IEnumerator LogicUpdate()
        {
            // Only a count of exactly 4 triggers leaving; any other value falls through to the
            // base update.
            if (SnookerClientServer.Instance.countReqGiveShot == 4)
            {
                yield return WaitForSecond_20;
                SnookerClientServer.Instance.AILeaveRoom();
                yield break;
            }

            yield return base.LogicUpdate();
        }

        //有AI 后添加
        public override void RemoveTargets(int ballID)
        {
            // Clearing first means the list holds at most the one requested ball.
            TargetList.Clear();

            if (ballID <= 9)
            {
                TargetList.Add(NewGameManager.Instance.m_kTableController.AllBallsList[ballID]);
            }
            else
            {
                throw new OutOfRangeException();
            }
        }
    }
}


public class OutOfRangeException : System.Exception
{
    public OutOfRangeException()
    {
    }

    public override string Message
    {
        get
        {
            return "maxvalue == 9, paramater had overflowed";
        }
    }
}
