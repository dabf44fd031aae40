/*
 * Holds the sprite and labels for one unlocked-level entry.
 */
using UnityEngine;

public class UnlockLevelItem : BaseUI 
{
    public UISprite Icon_8Ball;
    public UILabel TrophyLabel;
    public UILabel CityLabel;
}
