/*
 * Marks another tagged object as seen by this object and drives that object's possession each
 * frame. CheckRaycastVision records a sighting only when the first collider on the ray carries the
 * wanted tag. Update then calls possesed on the seen object every frame. Once detection is cleared
 * it calls PossesionOver instead.
 */
using UnityEngine;

public class ConeOfVision : MonoBehaviour
{
    public bool isDetected;
    public GameObject DetectedObject;
    private PlayerController myController;

    // Use this for initialization
    void Start()
    {
        isDetected = false;
        myController = GetComponent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isDetected)
        {
            // The detected object needs a PlayerController for this call.
            PlayerController detectedController = DetectedObject.GetComponent<PlayerController>();
            detectedController.possesed();
        }
        else
        {
            // DetectedObject is kept after a lost sighting, so PossesionOver repeats every frame
            // until a new sighting replaces it.
            if (DetectedObject != null){
                PlayerController detectedController = DetectedObject.GetComponent<PlayerController>();
                detectedController.PossesionOver();
            }
            
        }

    }
    public void CheckRaycastVision(string tagName)
    {
        GameObject target = GameObject.FindGameObjectWithTag(tagName);
        // The offset is a direction, and the ray runs on past the target; anything in between
        // blocks the sighting.
        Vector2 targetDestination = target.transform.position - transform.position;
        RaycastHit2D hit = Physics2D.Raycast(transform.position, targetDestination);

        // A ray that hits nothing leaves isDetected as it was.
        if (hit.collider != null)
        {
            if (hit.collider.tag == tagName)
            {
                //should do action
                isDetected = true;
                DetectedObject = hit.collider.gameObject;
            }
            else
            {
                //no action
                isDetected = false;
            }
        }
    }
}
