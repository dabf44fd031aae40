/// <summary>
/// The player's event states as bits of one number. Screens add and remove states as things
/// happen and ask whether all the bits of a mask are set, for example to send an analytics event
/// only on a first visit.
/// </summary>
public class Eventmanager
{
    /// <summary>
    /// States of the activities flow.
    /// </summary>
    public static class EventType
    {
        public const long matchingActivity = 1L << 19;
        public const long tokenActivity = 1L << 20;
    }

    private static Eventmanager _instance;
    public static Eventmanager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Eventmanager();
            }
            return _instance;
        }
    }

    private long state;

    /// <summary>
    /// Battles finished this session.
    /// </summary>
    public int BattleCount;

    public void AddState(long mask)
    {
        state |= mask;
    }

    public void RemoveState(long mask)
    {
        state &= ~mask;
    }

    public bool OnState(long mask)
    {
        return (state & mask) == mask;
    }
}
