namespace AI
{
    /// <summary>A straight pot: a target ball into a pocket, both paths clear, a cut of at most 70 degrees.</summary>
    public class NormalShotSolver : AiLogicSolver
    {
        public NormalShotSolver(AIBase ai) : base(ai)
        {
        }

        public override ShotPlan Solve()
        {
            return BestPot(Cue.PhysicsPosition, 70f);
        }
    }
}
