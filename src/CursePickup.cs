using UnityEngine;

public class CursePickup : MonoBehaviour {
    //This is the object we need to pick up
    public bool CurseOne;
    public bool CurseTwo;
    public bool CurseThree;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //THE HIT IS THE COLLISION INFO THAT WE ARE SENDING
    void OnCollisionEnter2D(Collision2D hit)
    {
        // Only the two player tags react; anything else leaves the pickup in place.
        if (hit.gameObject.tag == "Player" || (hit.gameObject.tag == "Player2"))
        {
            PlayerController hittingPlayer = hit.gameObject.GetComponent<PlayerController>();//the hit object MUST have this script attached to it or an error occures
            bool alreadyReturned;
            // A curse applies only if the player isn't already carrying it and hasn't returned it
            // to the altar, so the scaling never compounds.
            if (CurseOne && hittingPlayer.CurseElements[0]==0) //adds a 30% slow
            {
                if (hit.gameObject.tag == "Player")
                {
                    // Tag "Player" reads player one's altar record; the other tag reads player
                    // two's.
                    alreadyReturned = AltarManager.instance.playerOneItems[0];
                }
                else
                {
                    alreadyReturned = AltarManager.instance.playerTwoItems[0];
                }
                if (!alreadyReturned)
                {
                    // Multiplies rather than sets: speed 10 becomes 7, and resetMoveSpeed at the
                    // altar undoes it.
                    hittingPlayer.MovementSpeed *= 0.7f;
                    hittingPlayer.CurseElements[0] = 1;
                }


            }
            if (CurseTwo && hittingPlayer.CurseElements[1] == 0) //adds a 15% slower jump
            {
                if (hit.gameObject.tag == "Player")
                {
                    alreadyReturned = AltarManager.instance.playerOneItems[1];
                }
                else
                {
                    alreadyReturned = AltarManager.instance.playerTwoItems[1];
                }
                if (!alreadyReturned)
                {
                    // Jump force 10 becomes 8.5.
                    hittingPlayer.JumpForce *= 0.85f;
                    hittingPlayer.CurseElements[1] = 1;
                }
            }
            if (CurseThree && hittingPlayer.CurseElements[2] == 0)
            {
                if (hit.gameObject.tag == "Player")
                {
                    alreadyReturned = AltarManager.instance.playerOneItems[2];
                }
                else
                {
                    alreadyReturned = AltarManager.instance.playerTwoItems[2];
                }
                if (!alreadyReturned)
                {
                    // Curse three only sets its flag and changes no stat.
                    hittingPlayer.CurseElements[2] = 1;
                }
            }
            // The pickup is destroyed on any player contact, even when no curse was applied.
            Destroy(gameObject);
        }

    }

}
