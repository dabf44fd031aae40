/*
 * Shows one cue's stats and effects in two stages. Init stores the cue ID, tints the effects,
 * fills the attribute bars and localized text, and shows the intro view. GetCues and
 * IsShowCuesLight then start the entry tweens and the frame-by-frame light flash, which Update
 * plays. OnPressShowInCuesInfoUI switches to the detail view for the stored CuesId, so Init must
 * run first. OnPressCuesInfoUI instead shows any given cue's details directly.
 */
using UnityEngine;
using System.Text;

public class PopUpTechnologyCueInfoUI : BaseUI
{
	public UILabel ForceLabel;
	public UILabel AimLabel;
	public UILabel SpinLabel;
	public UILabel TimeLabel;
	public UILabel TraceLabel;
	public UILabel NameLabel; 
	public UILabel DesLabel;  
	public UITexture CueSpr;

	public TweenPosition cuePosShowIn;
	public TweenPosition cuePosHideOut;
	public TweenScale cueScale;
	public Transform cueInfoTran;
	public Transform cueinfoMark;
	public Transform cueTran;
	public Transform cueMrak;
	public TweenAlpha[] alphas;
	public TweenAlpha CuesAlpha;
	public TweenAlpha CuesSprAniAlpha;
	public TweenScale cueScaleNormal;

	public Texture2D[] CuesLight;
	public UITexture cuesLightTex;
	
	public UISprite CuesParticleSpr;
	public UISprite CuesEdgeSpr;

	public Transform CuesTF;
	public TweenAlpha MarkAlpha;
	public TweenAlpha markShowIn;

	public UISprite CuesSpr;
	public UISpriteAnimation cuesSprAni;

	/// <summary>
	/// Seconds between light frames; Update moves to the next CuesLight texture once per interval.
	/// </summary>
	float AnimateDeltaTime = 0.1f;
	float LastPlayTime;
	/// <summary>
	/// Index of the light frame last shown; reset to 0 when the flash ends.
	/// </summary>
	int count = 0;
	bool IsShowLight = false;
	int CuesId;

	/// <summary>
	/// Sets the show-in tween's start point to pos and plays it along with the scale tween.
	/// </summary>
	public void GetCues (Vector3 pos)
	{
		cuePosShowIn.from = pos;
		cuePosShowIn.PlayForward ();
		cueScale.PlayForward (); 
	}

	/// <summary>
	/// Builds a ten-character bar of '1's followed by '0's after clamping x to 0..10. For example,
	/// 3 gives 1110000000, 14 is clamped to 10 and gives all ones, and -2 gives all zeros.
	/// </summary>
	string GetAttributeStr (int x)
	{
		if (x > 10) {
			x = 10;
		} 
		if (x < 0) {
			x = 0;
		}
		StringBuilder sb = new StringBuilder ("0000000000");
        for (int i = 0;  i < x; i++) {
			sb [i] = '1';
		}
		return sb.ToString ();
	}

	/// <summary>
	/// The CuesId stored here is what OnPressShowInCuesInfoUI later reads.
	/// </summary>
	public void Init (int cuesID, int index)
	{
		CuesId = cuesID;

		SetCuesEffectColor (cuesID);
		CuesEdgeSpr.spriteName = cuesID.ToString ();
		NGUITools.SetActive (CuesSpr.gameObject, false);
		cueInfoTran.gameObject.SetActive (false);
		cueTran.gameObject.SetActive (true);
		cueMrak.gameObject.SetActive (true);
		SetCuesInfo (cuesID, index);
		// The intro view loads from the Tech cues folder; both detail views load from Texture/Cues
		// instead.
		CueSpr.mainTexture = Resources.Load<Texture2D> ("Texture/Tech/Cues/" + cuesID);

		NGUITools.SetActive (cuesLightTex.gameObject, false);
	}

	void SetCuesInfo (int cuesID, int index)
	{
		CueConfigure cueConfigure = JsonManager.Instance.findCueByID (cuesID);

		ForceLabel.text = GetAttributeStr (cueConfigure.Force);   
		AimLabel.text = GetAttributeStr (cueConfigure.Aim); 
		SpinLabel.text = GetAttributeStr (cueConfigure.Spin); 
		TimeLabel.text = GetAttributeStr (cueConfigure.Time); 
		TraceLabel.text = GetAttributeStr (cueConfigure.Trace);

		// The cue's localized name is used as a format string and filled with a second localized
		// entry.
		NameLabel.text = string.Format (JsonManager.Instance.languageConfigure [cueConfigure.Name], JsonManager.Instance.languageConfigure [46]);
		DesLabel.text = JsonManager.Instance.languageConfigure [JsonManager.Instance.technologyConfigure [index].CueInfo];

		// Frame names share the cue ID prefix, so cue 203 uses the prefix "203_0".
		cuesSprAni.namePrefix = cuesID + "_0";
	}

	public void IsShowCuesLight ()
	{
		IsShowLight = true;
	}

	/// <summary>
	/// While IsShowLight is set, count advances once per 0.1s interval. With 5 textures,
	/// CuesLight[1] to [4] are shown in turn; when count reaches 5 it resets to 0, the texture
	/// hides and the flash stops until IsShowCuesLight is called again.
	/// </summary>
	void Update ()
	{
		if (IsShowLight) {
			if (Time.time - LastPlayTime < AnimateDeltaTime)
				return;
			LastPlayTime = Time.time;
			count++;

			if (count == CuesLight.Length) {
				count = 0;
				IsShowLight = false;
				NGUITools.SetActive (cuesLightTex.gameObject, false);
			} else {
				NGUITools.SetActive (cuesLightTex.gameObject, true);
				cuesLightTex.mainTexture = CuesLight [count];
			}

		}
	}

	public void OnPressCloseHandler ()
	{
		UIManager.Instance.DestroyUI ("PopUpTechnologyCueInfoUI");
	}

	/// <summary>
	/// Hides the intro mark, light, edge and particle effects and swaps to the Texture/Cues image.
	/// It then aims the hide-out tween at CuesTF's position and plays it with the mark, scale and
	/// info alpha tweens.
	/// </summary>
	public void OnPressShowInCuesInfoUI ()
	{
		NGUITools.SetActive (cuesSprAni.gameObject, true);
		NGUITools.SetActive (cueInfoTran.gameObject, true);
		NGUITools.SetActive (cueTran.gameObject, true);
		NGUITools.SetActive (cueMrak.gameObject, false);
		NGUITools.SetActive (cuesLightTex.gameObject, false);
		NGUITools.SetActive (CuesEdgeSpr.gameObject, false);
		NGUITools.SetActive (CuesParticleSpr.gameObject, false);
		CueSpr.mainTexture = Resources.Load<Texture2D> ("Texture/Cues/" + CuesId);
		cuePosHideOut.to = CuesTF.localPosition;

		CuesSpr.spriteName = CuesId.ToString ();
		cuePosHideOut.PlayForward ();
		MarkAlpha.PlayForward ();
		cueScaleNormal.PlayForward ();
		for (int i = 0; i < alphas.Length; i++) {
			alphas [i].PlayForward ();
		}
	}

	/// <summary>
	/// Shows a cue's details without the hide-out tween: it snaps the texture to CuesTF's position
	/// at unit scale, refills the labels and fades the views in. Unlike Init, it leaves CuesId
	/// unchanged.
	/// </summary>
	public void OnPressCuesInfoUI (int cuesID, int index)
	{
		NGUITools.SetActive (cueinfoMark.gameObject, true);
		NGUITools.SetActive (cueMrak.gameObject, false);
		NGUITools.SetActive (cuesLightTex.gameObject, false);
		NGUITools.SetActive (CuesEdgeSpr.gameObject, false);
		NGUITools.SetActive (CuesParticleSpr.gameObject, false);
		NGUITools.SetActive (CuesSpr.gameObject, true);

		CueSpr.mainTexture = Resources.Load<Texture2D> ("Texture/Cues/" + cuesID);
		SetCuesInfo (cuesID, index);
		CueSpr.transform.localPosition = CuesTF.localPosition;
		CueSpr.transform.localScale = Vector3.one;
		for (int i = 0; i < alphas.Length; i++) {
			alphas [i].PlayForward ();
		}
		markShowIn.PlayForward ();
		CuesAlpha.PlayForward (); 
		CuesSprAniAlpha.PlayForward ();
	}

	/// <summary>
	/// Picks the edge height and a matching light and particle tint for cue IDs 201 to 207; for
	/// example, 203 gives height 170 and green. Any other ID keeps the previous values.
	/// </summary>
	public void SetCuesEffectColor (int cueid)
	{
		if (cueid == 201) {
			CuesEdgeSpr.height = 150;
			cuesLightTex.color = Color.cyan;
			CuesParticleSpr.color = Color.cyan; 
		} else if (cueid == 202) {
			CuesEdgeSpr.height = 150;
			cuesLightTex.color = Color.yellow;
			CuesParticleSpr.color = Color.yellow;
		} else if (cueid == 203) {
			CuesEdgeSpr.height = 170;
			cuesLightTex.color = Color.green;
			CuesParticleSpr.color = Color.green;
		} else if (cueid == 204) {
			CuesEdgeSpr.height = 150;
			cuesLightTex.color = Color.red;
			CuesParticleSpr.color = Color.red;
		} else if (cueid == 205) {
			CuesEdgeSpr.height = 150;
			cuesLightTex.color = new Color (1f, 0f, 1f, 1f);
			CuesParticleSpr.color = new Color (1f, 0f, 1f, 1f);
		} else if (cueid == 206) {
			CuesEdgeSpr.height = 170;
			cuesLightTex.color = Color.blue;
			CuesParticleSpr.color = Color.blue;
		} else if (cueid == 207) {
			CuesEdgeSpr.height = 145;
			cuesLightTex.color = new Color (0.92941177f, 0.5686275f, 0.12941177f, 1f);
			CuesParticleSpr.color = new Color (0.92941177f, 0.5686275f, 0.12941177f, 1f);
		}
			
	}
}
