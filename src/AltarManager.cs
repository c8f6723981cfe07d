/*
 * Tracks which of the three items each player has returned and ends the round once a player has
 * returned all three. Other scripts reach it through the static instance.
 */
using UnityEngine;

public class AltarManager : MonoBehaviour {
    public static AltarManager instance;
    public bool[] playerOneItems;
    public bool[] playerTwoItems;

    void Awake()
    {
        // Awake runs before any Start, so instance is already set when other scripts first use it.
        instance = this;
    }

    // Use this for initialization
    void Start () {
        instance = this;
        playerOneItems = new bool[3];
        playerTwoItems = new bool[3];
    }
	
	// Update is called once per frame
	void Update () {
        // The loop breaks at the first false flag, so reaching x == 2 means all three are true.
        // For example, {true, true, false} breaks at x = 2 and loads nothing.
        for (int x = 0; x < 3; x++)
        {
            if (!playerOneItems[x])
            {
                break;
            }
            else if (x == 2)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                // Player one finishing loads "StartMenu 2", and player two finishing loads
                // "StartMenu 1".
                Application.LoadLevel("StartMenu 2");
            }
        }
        for (int x = 0; x < 3; x++)
        {
            if (!playerTwoItems[x])
            {
                break;
            }
            else if (x == 2)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                Application.LoadLevel("StartMenu 1");
            }
        }
    }
}
