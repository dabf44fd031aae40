/*
 * Gives UI panels empty virtual Show and Hide hooks to override.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }
}
