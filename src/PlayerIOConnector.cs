using PlayerIOClient;
using Protocol;

/// <summary>
/// Logs the player in to PlayerIO. Once logged in it keeps the client, opens the player's MyRoom
/// connection and asks the server for the player's id and data; State tells LoginUI where the login
/// stands.
/// </summary>
public class PlayerIOConnector
{
    string ip;
    int port;
    bool registering;

    public PlayerIOConnector()
    {
        State = ConnectState.DISCONNECTED;
    }

    public ConnectState State { get; set; }

    /// <summary>
    /// Logs in a registered user by user id and password.
    /// </summary>
    public void Connect(string uid, string psw, string gameID, string connectionID, string ip, int port)
    {
        Begin(ip, port);
        PlayerIO.SimpleConnect(uid, psw, LoggedIn, LoginFailed);
    }

    public void ConnectWithEmail(string email, string psw, string gameID, string connectionID, string ip, int port)
    {
        Begin(ip, port);
        PlayerIO.SimpleConnect(email, psw, LoggedIn, LoginFailed);
    }

    public void Register(string uid, string psw, string email, string gameID, string connectionID, string ip, int port)
    {
        Begin(ip, port);
        registering = true;
        PlayerIO.SimpleRegister(uid, psw, email, LoggedIn, LoginFailed);
    }

    /// <summary>
    /// Logs in by user id, creating the user on its first login (the Facebook, Google and guest
    /// channels).
    /// </summary>
    public void RegisterAndLogin(string uid, string psw, string gameID, string connectionID, string ip, int port)
    {
        Begin(ip, port);
        PlayerIO.Connect(uid, psw, LoggedIn, LoginFailed);
    }

    public void Disconnect()
    {
        State = ConnectState.DISCONNECTED;
    }

    void Begin(string ip, int port)
    {
        this.ip = ip;
        this.port = port;
        registering = false;
        State = ConnectState.CONNECTING;
    }

    /// <summary>
    /// Keeps the client and opens MyRoom; there the player's id and data are asked for, and the
    /// player counts as logged in once RltMyServerID has loaded the profile. A new registration
    /// first saves the name and picture given on the register screen.
    /// </summary>
    void LoggedIn(Client client)
    {
        DataManager.Instance.Client = client;
        if (!string.IsNullOrEmpty(ip))
        {
            client.Multiplayer.DevelopmentServer = new ServerEndpoint(ip, port);
        }
        DataManager.Instance.LoginState = LoginType.Load;
        bool registered = registering;
        PlayerIODataBaseServerSessionManager.Instance.CreateDataBaseConnection(delegate
        {
            if (registered)
            {
                UserBase userbase = PlayerDataManager.Instance.currRoledata.userbase;
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.SavePlayerNickName(userbase.NickName, userbase.IconUrl);
            }
            PlayerIODataBaseServerSessionManager.Instance.SendMsg(new ReqMyServerID());
            PlayerIODataBaseServerSessionManager.Instance.SendMsg(new ReqInitialPlayerInfos());
            State = ConnectState.CONNECTED;
        });
    }

    /// <summary>
    /// The login screen hides its buttons behind the login-failed screen, whose retry starts over.
    /// </summary>
    void LoginFailed(PlayerIOError error)
    {
        State = ConnectState.DISCONNECTED;
        DataManager.Instance.LoginState = LoginType.OUT;
        LogHelper.Instance.Log("Login failed: " + error.ToString());
        if (UIManager.Instance.ContainsUI("Loading"))
        {
            UIManager.Instance.DestroyUI("Loading");
        }
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            (UIManager.Instance.GetUI("LoginUI") as LoginUI).HideBtn();
        }
        UIManager.Instance.CreateUI("LoginFailedUI");
        (UIManager.Instance.GetUI("LoginFailedUI") as LoginFailedUI).Init(JsonManager.Instance.languageConfigure[490], JsonManager.Instance.languageConfigure[503]);
    }
}
