using UnityEngine;

/// <summary>
/// Demo pop-up that only sets its UI name.
/// </summary>
public class PopUpMenuDemoUI : PopUpMenuBaseUI {

	// Use this for initialization
    void Awake()
    {
        UIName = "PopUpMenuDemoUI";
    }
}
