using UnityEngine;

[ExecuteInEditMode]
public class LeftTopNode : MonoBehaviour {

	public bool Is3D = false;

	// Use this for initialization
    void Awake()
    {
		// Top-left corner: negative x scaled by aspect ratio, positive y at the fixed half-height.
		// Is3D is never read.
		transform.localPosition = new Vector3(-(float)Screen.width * UIManager.manualHeightDiv2/ Screen.height, UIManager.manualHeightDiv2);

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
