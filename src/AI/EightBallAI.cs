namespace AI
{
    /// <summary>The AI of 8 ball: its group, or any ball but the 8 on an open table, then the 8.</summary>
    public class EightBallAI : AIBase
    {
    }
}
