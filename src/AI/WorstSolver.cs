namespace AI
{
    public class WorstSolver : AiLogicSolver
    {
        public WorstSolver(AIBase ai) : base(ai)
        {
        }
    }
}
