/*
 * Shows a cue's details (icon, name and attribute values) in a pop-up that slides in and out with
 * two position tweens. The caller creates the UI, then calls InitData with a cue id to fill the
 * fields. Show switches the description text and a fragment icon depending on whether
 * ActivitySignUI is open at that moment. Closing plays the hide tween, and PlayHideOutFinished
 * destroys the UI when that tween ends.
 */
using UnityEngine;

public class ActivitySignComponentInfoUI :  BaseUI
{
	public TweenPosition ShowIn;
	public TweenPosition HideOut;
	
	public UITexture CuesIcon;
	public UILabel CuesName;
	public UILabel ForcePoint;
	public UILabel AimPoint;
	public UILabel SpinPoint;
	public UILabel TimePoint;
	public UILabel TracePoint;

    public UISprite BackGround;
    public UISprite fragsCuesIcon;
    public UILabel Des;

    public GameObject[] HideObj;

    public Transform Node;

    public UILabel ActivityCueName;

    public GameObject Back;

    public override void Show()
    {
        // When no ActivitySignUI is open, the fragment icon is hidden and language entry 691 is
        // used. Otherwise the icon shows and entry 508 is used.
        if (!UIManager.Instance.ContainsUI("ActivitySignUI"))
        {
            NGUITools.SetActive(fragsCuesIcon.gameObject, false);
            Des.text = JsonManager.Instance.languageConfigure[691];
        }
        else
        {
            NGUITools.SetActive(fragsCuesIcon.gameObject, true);
            Des.text = JsonManager.Instance.languageConfigure[508];
        }
        NGUITools.SetActive(Back, false);
		ShowIn.PlayForward();
		// Puts this panel 100 depth steps above PopUpMenuBaseUI.Counts, so it draws over the
		// pop-up menus counted there.
		GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;
	}

    public void HideData()
    {
        // Hides every object listed in HideObj and swaps the background to the "bg5" sprite. Each
        // element must be non-null.
        for (int i = 0; i < HideObj.Length; ++i)
        {
            HideObj[i].SetActive(false);
        }
        BackGround.spriteName = "bg5";
    }

	public void InitData(int cueid)
	{
		// Loads the icon from Resources at "Texture/Cues/<cueid>". If no texture has that name,
		// the cast gives null and the icon is left empty.
		CuesIcon.mainTexture = Resources.Load("Texture/Cues/" + cueid) as Texture2D;
		CueConfigure conf = JsonManager.Instance.findCueByID(cueid);
        // The cue's name entry is used as a format string, with language entry 46 filled into its
        // placeholder.
        CuesName.text = string.Format(JsonManager.Instance.languageConfigure[conf.Name], JsonManager.Instance.languageConfigure[46]);
        ActivityCueName.text = JsonManager.Instance.languageConfigure[conf.Name];
		ForcePoint.text = JsonManager.Instance.GetAttributeStr(conf.Force);
		AimPoint.text = JsonManager.Instance.GetAttributeStr(conf.Aim);
		SpinPoint.text = JsonManager.Instance.GetAttributeStr(conf.Spin);
		TimePoint.text = JsonManager.Instance.GetAttributeStr(conf.Time);
		TracePoint.text = JsonManager.Instance.GetAttributeStr(conf.Trace);

        // ActivityCueName gets the plain, unformatted name, but it stays hidden until some other
        // code activates it.
        ActivityCueName.gameObject.SetActive(false);
	}

	/// <summary>
	/// Must be wired as the HideOut tween's finish callback; it removes the UI only after the
	/// slide-out ends.
	/// </summary>
	public void PlayHideOutFinished(){
		UIManager.Instance.DestroyUI("ActivitySignComponentInfoUI");
	}

	public void OnPressCloseHandler()
	{
		// Closing only starts the tween; the destroy happens in PlayHideOutFinished.
		HideOut.PlayForward();
	}
	
}
