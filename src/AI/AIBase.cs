using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// The computer player. On its turn it takes a moment, finds the balls it may hit, tries its
    /// solvers in order until one gives a shot (the first may place the cue ball in hand), calls
    /// the 8's pocket when it must, and shoots through the same cue as the player, with an aim
    /// error that shrinks with the AI's level.
    /// </summary>
    public abstract class AIBase
    {
        /// <summary>True from the start of the AI's work on a turn until the next turn message.</summary>
        public bool Caluculating;

        /// <summary>True while the AI's turn routine runs.</summary>
        public bool Running;

        protected List<AiLogicSolver> AiLogicSolvers = new List<AiLogicSolver>();
        protected List<PoolBall> TargetList = new List<PoolBall>();
        protected WaitForSeconds WaitForSecond_20 = new WaitForSeconds(2.0f);

        protected AIBase()
        {
            InitAiLogicSolversList();
        }

        /// <summary>The balls the AI may hit this turn.</summary>
        public List<PoolBall> Targets
        {
            get { return TargetList; }
        }

        /// <summary>The only pocket a solver may aim at (the called one), -1 for any.</summary>
        public int OnlyHole = -1;

        /// <summary>Whether the AI may place the cue ball before shooting.</summary>
        public bool BallInHand
        {
            get { return NewGameManager.Instance.m_kTableController.BallInHand; }
        }

        protected virtual void InitAiLogicSolversList()
        {
            AiLogicSolvers.Add(new SnookerMoveWhiteBallSolver(this));
            AiLogicSolvers.Add(new NormalShotSolver(this));
            AiLogicSolvers.Add(new MagicShotSolver(this));
            AiLogicSolvers.Add(new UnlockSnookerSolver(this));
            AiLogicSolvers.Add(new WorstSolver(this));
        }

        /// <summary>The AI's turn, run by the table.</summary>
        public IEnumerator Play()
        {
            Running = true;
            yield return LogicUpdate();
            Running = false;
        }

        protected virtual IEnumerator LogicUpdate()
        {
            yield return new WaitForSeconds(1.0f);
            NewGameManager game = NewGameManager.Instance;
            TableController table = game.m_kTableController;
            if (table == null || game.GameOver || DataManager.Instance.IsMyTurn) yield break;

            TargetList.Clear();
            TargetList.AddRange(table.LegalTargets(false));
            if (table.IsSide) RemoveTargets(game.TargetBall);
            OnlyHole = -1;

            ShotPlan plan = null;
            if (game.IsFirstShot && !table.IsSnooker)
            {
                // The break: full force at the front of the rack.
                plan = new ShotPlan();
                Vector3 d = TableController.FootSpot - table.CueBall.PhysicsPosition;
                d.y = 0f;
                plan.Direction = d.normalized;
                plan.Force = 1f;
            }
            for (int i = 0; plan == null && i < AiLogicSolvers.Count; i++)
            {
                plan = AiLogicSolvers[i].Solve();
            }
            if (plan == null) yield break;

            if (table.WaitingForHole)
            {
                int hole = plan.Pocket >= 0 ? plan.Pocket : 0;
                // The AI sits at the client's own server: its call goes straight there.
                table.SelectHole(hole);
                ClientServer.Instance.ReqSelectHoleHandler(hole);
                float waited = 0f;
                while (table.WaitingForHole && waited < 3f)
                {
                    waited += Time.deltaTime;
                    yield return null;
                }
            }
            yield return new WaitForSeconds(0.5f);
            if (game.GameOver || DataManager.Instance.IsMyTurn || !game.AllIsSleeping) yield break;

            // The lower the level, the wider the aim error.
            int level = MathHelper.Instance.GetAILevel();
            float error = (11 - level) * 0.35f * Mathf.Deg2Rad;
            float turn = (table.NextRandom() * 2f - 1f) * error;
            Vector3 dir = plan.Direction;
            Vector3 aimed = new Vector3(dir.x * Mathf.Cos(turn) - dir.z * Mathf.Sin(turn), 0f, dir.x * Mathf.Sin(turn) + dir.z * Mathf.Cos(turn));
            table.CueController.ShotAI(aimed, plan.Force, plan.Slope, plan.Pivot);
        }

        /// <summary>Takes the ball off the AI's list of targets.</summary>
        public virtual void RemoveTargets(int ballID)
        {
            TargetList.RemoveAll(delegate (PoolBall b) { return b.ID == ballID; });
        }
    }
}
