namespace AI
{
    public class NormalShotSolver : AiLogicSolver
    {
        public NormalShotSolver(AIBase ai) : base(ai)
        {
        }
    }
}
