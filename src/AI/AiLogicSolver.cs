namespace AI
{
    /// <summary>One way for the AI to find a shot.</summary>
    public abstract class AiLogicSolver
    {
        protected readonly AIBase ai;

        protected AiLogicSolver(AIBase ai)
        {
            this.ai = ai;
        }
    }
}
