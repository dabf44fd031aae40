/// <summary>
/// One activity on offer, as the server lists it in BigDB: its id, the language index of its
/// name, and its type, which says which page shows it and which subclass holds it.
/// </summary>
public class ActivityBase
{
    /// <summary>
    /// The activity types: 0 the seven-day sign-in, 1 the gift packs, 2 a page with a button, 3 a
    /// page without one, 4 rewards for a count reached, 5 rewards for an amount added up.
    /// </summary>
    public static class ActivityType
    {
        public const int Recharge = 0;
        public const int Gift = 1;
        public const int Button = 2;
        public const int NoButton = 3;
        public const int CountCanGotReward = 4;
        public const int LeijiReward = 5;
    }

    public int id;
    public int name;
    public int type;
}
