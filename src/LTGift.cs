using System.Collections.Generic;

/// <summary>
/// The gift pack activity (type 1): what each pack gives, as AssetStruct strings, the sprite of
/// each pack, and the bits of the packs the player has bought.
/// </summary>
public class LTGift : LTActivityBase
{
    public List<string> Assets = new List<string>();
    public List<string> Icons = new List<string>();
    public int Mark;
}
