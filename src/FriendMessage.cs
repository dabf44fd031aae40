/// <summary>
/// A friend as the friends screen shows one: Facebook id, server id, name, picture, level and
/// total winnings.
/// </summary>
public class FriendMessage
{
    public string FBid;
    public string id;
    public string nickName;
    public string iconUrl;
    public int level;
    public long Totalwinnings;
}
