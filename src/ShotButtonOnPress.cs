/*
 * Mirrors this object's press state into the cue controller's IsShotButton flag: true while held,
 * false on release.
 */
using UnityEngine;

public class ShotButtonOnPress : MonoBehaviour
{
	void OnPress (bool isPressed)
	{
		if (isPressed) {
			NewGameManager.Instance.m_kTableController.CueController.IsShotButton = true;
		} else {
			NewGameManager.Instance.m_kTableController.CueController.IsShotButton = false;
		}

	}
}
