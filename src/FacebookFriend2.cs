/// <summary>
/// A friend who can be invited, as the Graph API's invitable friends list gives one: id, name
/// and picture (picture.data.url).
/// </summary>
public class FacebookFriend2
{
    public class Picture
    {
        public PictureData data;
    }

    public class PictureData
    {
        public string url;
    }

    public string id;
    public string name;
    public Picture picture;
}
