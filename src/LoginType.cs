/// <summary>
/// Where the login stands: logged out, loading, logged in to the server, or playing offline.
/// </summary>
public enum LoginType
{
    OUT,
    Load,
    IN,
    Offline,
}
