namespace AI
{
    public class MagicShotSolver : AiLogicSolver
    {
        public MagicShotSolver(AIBase ai) : base(ai)
        {
        }
    }
}
