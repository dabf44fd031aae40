using UnityEngine;

public class ResetPos : MonoBehaviour {

	public bool IsTop = false;

	// Update is called once per frame
	void Update () {
	
		// The node wraps back to y = -300 as soon as it passes y = 300. IsTop is never read.
		if(transform.localPosition.y > 300)
		{
			transform.localPosition = new Vector3(0,-300,0);
		}

	}
}
