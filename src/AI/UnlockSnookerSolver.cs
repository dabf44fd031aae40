namespace AI
{
    public class UnlockSnookerSolver : AiLogicSolver
    {
        public UnlockSnookerSolver(AIBase ai) : base(ai)
        {
        }
    }
}
