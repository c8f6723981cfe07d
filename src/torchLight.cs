/*
 * Trigger on a child of the ConeOfVision owner. While a collider tagged Player or Player2 stays
 * inside, it asks the detector to check line of sight, but only when the owner and the target face
 * the same way by the sign of localScale.x. When a player leaves the trigger, the detection is
 * cleared.
 */
using UnityEngine;

public class torchLight : MonoBehaviour {
    ConeOfVision detector;
	// Use this for initialization
	void Start () {
        detector = GetComponentInParent<ConeOfVision>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerStay2D(Collider2D hit)
    {
        if(hit.gameObject.tag == "Player2")
        {
            float ownerScaleX = transform.parent.transform.localScale.x;
            float otherScaleX = hit.gameObject.transform.localScale.x;
            // Mathf.Sign returns 1 for zero, so a zero scale counts as facing the positive way.
            if (Mathf.Sign(ownerScaleX) == Mathf.Sign(otherScaleX))
            {
                detector.CheckRaycastVision("Player2");
            }
        }

        if (hit.gameObject.tag == "Player")
        {
            float ownerScaleX = transform.parent.transform.localScale.x;
            float otherScaleX = hit.gameObject.transform.localScale.x;
            if (Mathf.Sign(ownerScaleX) == Mathf.Sign(otherScaleX))
            {
                detector.CheckRaycastVision("Player");
            }
        }
    }

    private void OnTriggerExit2D(Collider2D hit)
    {
        
        if(hit.tag == "Player2" || hit.tag == "Player")
        {
            detector.isDetected = false;
        }
    }
}
