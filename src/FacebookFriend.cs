/// <summary>
/// A Facebook friend as the Graph API lists one: id and name.
/// </summary>
public class FacebookFriend
{
    public string id;
    public string name;
}
