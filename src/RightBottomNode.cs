using UnityEngine;

[ExecuteInEditMode]
public class RightBottomNode : MonoBehaviour {

	
	// Use this for initialization
	void Awake () {

		// Bottom-right corner: positive x scaled by aspect ratio, negative y at the fixed
		// half-height.
		transform.localPosition = new Vector3((float)Screen.width * UIManager.manualHeightDiv2/Screen.height, -UIManager.manualHeightDiv2);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
