/*
 * Shows the PressSpr sprite only while this object is held down: it is hidden at Start, shown when
 * a press begins and hidden again on release.
 */
using UnityEngine;

public class ChangeComponentBG : MonoBehaviour
{
    public UISprite PressSpr;

    private void Start()
    {
        PressSpr.gameObject.SetActive(false);
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            PressSpr.gameObject.SetActive(true);

        }
        else
        {
            PressSpr.gameObject.SetActive(false);
        }

    }
}
