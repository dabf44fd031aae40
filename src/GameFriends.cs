/// <summary>
/// A Facebook friend who plays the game too, as /me/friends lists one: id and name.
/// </summary>
public class GameFriends
{
    public string id;
    public string name;
}
