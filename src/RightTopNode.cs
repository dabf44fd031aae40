using UnityEngine;

[ExecuteInEditMode]
public class RightTopNode : MonoBehaviour {
	// Use this for initialization
	void Awake () {

		// Top-right corner: x at the half-height times the aspect ratio, y at the fixed
		// half-height.
		transform.localPosition = new Vector3((float)Screen.width * UIManager.manualHeightDiv2/ Screen.height, UIManager.manualHeightDiv2);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
