/// <summary>
/// Sends the game's analytics: screens, custom events and resource flows. The analytics service
/// is not on this machine, so each call ends here and nothing is sent.
/// </summary>
public class AnalyticsManager
{
    private static AnalyticsManager _instance;
    public static AnalyticsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AnalyticsManager();
            }
            return _instance;
        }
    }

    public void LogScreen(string screen)
    {
    }

    public void CustomEvent(string category, string action, string label, long value = 1)
    {
    }

    public void CustomDimension03(string value)
    {
    }

    public void ResourceGotEvent(int assetType, float count, string channel, string itemID)
    {
    }

    public void ResourceConsumeEvent(int assetType, float count, string channel, string itemID)
    {
    }
}
