/*
 * Halves this object's x and y scale while the parent player's curse slot 2 is 1, and doubles it
 * back when the slot returns to 0. isSmall makes each change happen once per switch, and other
 * slot values change nothing.
 */
using UnityEngine;

public class VisionCurseCheck : MonoBehaviour {

    PlayerController player;
    bool isSmall;
	// Use this for initialization
	void Start () {
        player = GetComponentInParent<PlayerController>();
        isSmall = false;

    }
	
	// Update is called once per frame
	void Update () {
        if (player.CurseElements[2] == 1 && isSmall == false)
        {
            transform.localScale = new Vector3(transform.localScale.x / 2, transform.localScale.y / 2, transform.localScale.z);
            isSmall = true;
        }
        if (player.CurseElements[2] == 0 && isSmall == true)
        {
            transform.localScale = new Vector3(transform.localScale.x * 2, transform.localScale.y * 2, transform.localScale.z);
            isSmall = false;
        }
    }
}
