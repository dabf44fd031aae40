/// <summary>
/// Refreshes the lobby's red badges that count what the player can claim.
/// </summary>
public class RedIconManager
{
    private static RedIconManager _instance;
    public static RedIconManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RedIconManager();
            }
            return _instance;
        }
    }

    public void RefreshReadIconChange()
    {
        if (UIManager.Instance.ContainsUI("MainLeftBottomUI"))
        {
            (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).RefreshReadIcon();
        }
    }
}
