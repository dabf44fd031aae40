using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    /// <summary>The computer player: its solvers, tried in order, pick a target and a pocket and shoot.</summary>
    public abstract class AIBase
    {
        public bool Caluculating;

        protected List<AiLogicSolver> AiLogicSolvers = new List<AiLogicSolver>();
        protected List<PoolBall> TargetList = new List<PoolBall>();
        protected WaitForSeconds WaitForSecond_20 = new WaitForSeconds(2.0f);

        protected virtual void InitAiLogicSolversList()
        {
        }

        protected virtual IEnumerator LogicUpdate()
        {
            yield break;
        }

        public virtual void RemoveTargets(int ballID)
        {
        }
    }
}
