namespace AI
{
    public class EightBallAI : AIBase
    {
    }
}
