/*
 * Through NGUI's OnPress message, enlarges a marker by 0.1 per axis while pressed and shrinks it
 * by 0.1 on release, so each press-release pair restores its scale.
 */
using UnityEngine;

public class UIOnPress : MonoBehaviour
{
    public GameObject mark;
   
    private void OnPress(bool isPressed)
    {
        if (mark != null)
        {
            if (isPressed)
            {
                mark.gameObject.transform.localScale = new Vector3(mark.gameObject.transform.localScale.x + 0.1f, mark.gameObject.transform.localScale.y + 0.1f, mark.gameObject.transform.localScale.z + 0.1f);
            }
            else
            {              
                mark.gameObject.transform.localScale = new Vector3(mark.gameObject.transform.localScale.x - 0.1f, mark.gameObject.transform.localScale.y - 0.1f, mark.gameObject.transform.localScale.z - 0.1f);            
            }
        }

    }
}
