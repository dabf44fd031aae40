/// <summary>
/// Readies the game's data before the lobby opens: the language table and the configuration.
/// </summary>
public class ResourcesManager
{
    private static ResourcesManager _instance;
    public static ResourcesManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ResourcesManager();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (JsonManager.Instance.languageConfigure == null)
        {
            JsonManager.Instance.ChangeLanguage(string.Empty);
        }
    }
}
