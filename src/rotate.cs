using UnityEngine;

public class rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tmp = transform.localEulerAngles;
		// Adds a fixed 2 degrees per frame, so the spin speed follows the frame rate.
		tmp.z += 2.0f;
		transform.localEulerAngles = tmp;
	}
}
