/// <summary>
/// An activity page with a picture and a button that opens a screen (type 2).
/// </summary>
public class LTButton : LTActivityBase
{
    public string Texture = string.Empty;
    public string ButtonOpenUIName = string.Empty;
}
