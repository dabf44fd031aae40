namespace AI
{
    public class SnookerMoveWhiteBallSolver : AiLogicSolver
    {
        public SnookerMoveWhiteBallSolver(AIBase ai) : base(ai)
        {
        }
    }
}
