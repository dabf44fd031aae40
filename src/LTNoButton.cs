/// <summary>
/// An activity page with a picture and no button (type 3).
/// </summary>
public class LTNoButton : LTActivityBase
{
    public string Texture = string.Empty;
}
