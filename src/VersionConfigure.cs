/// <summary>
/// What this build is: its store channel, the switches the server turns on, and its store page.
/// </summary>
public class VersionConfigure
{
    public ChannelType ChannelID = ChannelType.Android8ball;

    /// <summary>
    /// Feature switches as bits, sent by the server at login.
    /// </summary>
    public long SwitchMask;

    /// <summary>
    /// The store page the rating screen opens.
    /// </summary>
    public string Url = string.Empty;
}
