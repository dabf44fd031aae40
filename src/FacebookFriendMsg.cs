/// <summary>
/// An app request the player got, as the Graph API's /me/apprequests lists one: its id, the
/// sender (from.id, from.name), the message and the data sent with it.
/// </summary>
public class FacebookFriendMsg
{
    public class Sender
    {
        public string id;
        public string name;
    }

    public string id;
    public Sender from;
    public string message;
    public string data;
}
