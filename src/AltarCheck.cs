/*
 * Lifts a player's curses at the altar and reports each lifted curse to AltarManager. When this
 * object's trigger meets an "Altar"-tagged collider, every curse slot flagged 1 on the parent
 * PlayerController is cleared. Slot 0 also restores move speed and slot 1 restores jump. Each
 * lifted slot is then marked returned in player one's array when playerId is 1, and in player
 * two's otherwise.
 */
using UnityEngine;

public class AltarCheck : MonoBehaviour {
    private bool isAtTheAltar;
    private PlayerController player;
    private int playerId;
    KeyCode ThrowIngredientsKey;
	// Use this for initialization
	void Start () {
        // The PlayerController must sit on this object or a parent, since Start reads its playerId
        // straight away.
        player = GetComponentInParent<PlayerController>();
        ThrowIngredientsKey = KeyCode.H;
        playerId = player.playerId;

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Altar")
        {
            isAtTheAltar = true;
            for (int x = 0; x < 3;x++){ //x == the amount of curses we have
                // A slot holding 1 is an active curse; clearing it before the reset means a second
                // entry finds nothing left to lift.
                if (player.CurseElements[x] == 1)
                {
                    player.CurseElements[x] = 0;
                    if (x == 0)
                    {
                        player.resetMoveSpeed();
                    }
                    if (x == 1)
                    {
                        player.ResetJump();
                    }
                    if (player.playerId == 1)
                    {
                        AltarManager.instance.playerOneItems[x]= true;
                    }
                    else
                    {
                        AltarManager.instance.playerTwoItems[x] = true;
                    }
                }

            }
        }
    }
    void OnTriggerExit2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Altar")
        {
            isAtTheAltar = false;
        }
    }
}
