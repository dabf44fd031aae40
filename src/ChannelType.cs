/// <summary>
/// The store channel this build is published through; it decides which ads are shown.
/// </summary>
public enum ChannelType
{
    Android,
    Android8ball,
    AndroidApkpure,
    AndroidSudan,
}
