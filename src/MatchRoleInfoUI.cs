/*
 * Shows a brief role-info popup with a scale-in tween. It keeps a tips label up for half a second,
 * then swaps it for the role info block. Hiding plays a separate scale tween and a fade, and the
 * UI is destroyed through the manager once the hide-out finishes.
 */
using UnityEngine;
using System.Collections;

public class MatchRoleInfoUI : BaseUI 
{
    public TweenScale showroleInfo;
    public TweenScale hideroleInfo;
    public TweenAlpha roleinfoAlpha;
    public UILabel tips;
    public GameObject roleInfo;

	// Use this for initialization
	void Start () 
    {
        roleInfo.SetActive(false);
        tips.gameObject.SetActive(true);
	}

    //弹出简要个人信息
    public override void Show()
    {
        showroleInfo.PlayForward();
        StartCoroutine(WaitShowRoleInfo(0.5f));
    }

    public override void Hide()
    {
        hideroleInfo.PlayForward();
        roleinfoAlpha.PlayForward();
    }

    /// <summary>
    /// Destroys this popup through the UI manager under its registered name.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("MatchRoleInfoUI");
    }

    public void OnPressBackHandler()
    {
        UIManager.Instance.Hide("MatchRoleInfoUI");
    }

    private IEnumerator WaitShowRoleInfo(float timer)
    {
        yield return new WaitForSeconds(timer);
        tips.gameObject.SetActive(false);
        roleInfo.SetActive(true);
    }

}
