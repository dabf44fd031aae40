/*
 * Switches the lobby background: the default lobby image always hides the logo, while the match
 * image shows or hides it as asked.
 */
using UnityEngine;

public class MainBG : BaseUI 
{
    public UITexture BG;
    public GameObject LogoObj;

    public void ShowDefalutBG()
    {
        NGUITools.SetActive(LogoObj, false);
        BG.mainTexture = Resources.Load<Texture2D>("Texture/Menu/BackgroundLobby");
    }

    public void ShowMatchingBG(bool IsShow)
    {
        NGUITools.SetActive(LogoObj, IsShow);
        BG.mainTexture = Resources.Load<Texture2D>("Texture/Menu/BackgroundMatch");
    }
}
