namespace AI
{
    public class SnookerAI : AIBase
    {
    }
}
