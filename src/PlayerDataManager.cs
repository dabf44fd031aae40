/// <summary>
/// The logged-in player and the opponent of the current match.
/// </summary>
public class PlayerDataManager
{
    private static PlayerDataManager _instance;
    public static PlayerDataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlayerDataManager();
            }
            return _instance;
        }
    }

    public RoleData currRoledata = new RoleData();
    public RoleData netWorkRoledata = new RoleData();
}
