using UnityEngine;

/// <summary>
/// An ad of the game's own: its picture and the screen it opens, "Name#number".
/// </summary>
public class Advertisement
{
    public Texture2D Tex;
    public string openUI;
}
