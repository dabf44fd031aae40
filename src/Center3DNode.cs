using UnityEngine;

[ExecuteInEditMode]
public class Center3DNode : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		// Depth grows with screen height. At twice the default height, the node sits at twice the
		// default Z.
		transform.localPosition = new Vector3(0,0,Screen.height/UIManager.defaultHeight * UIManager.defaultZ3D);

	}
	
	// Update is called once per frame
	void Update () {

	}
}
