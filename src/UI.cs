using UnityEngine;

public class UI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
    public void goBack()
    {
        // Loads the start screen by its scene name, which must be in the build settings.
        Application.LoadLevel("StartMenu");
    }
	// Update is called once per frame
	void Update () {
		
	}
}
