using UnityEngine;

[ExecuteInEditMode]
public class LeftBottomNode : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		// Places the node at the bottom-left of a UI space whose half-height is fixed. Its x is
		// that half-height times the aspect ratio, so it follows screen width.
		transform.localPosition = new Vector3(-(float)Screen.width * UIManager.manualHeightDiv2/ Screen.height, -UIManager.manualHeightDiv2);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
