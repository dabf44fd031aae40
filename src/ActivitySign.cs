/// <summary>
/// The seven-day sign-in activity (type 0); its rewards come from the sign-in configuration.
/// </summary>
public class ActivitySign : ActivityBase
{
}
