/*
 * Shows or hides this sprite to match one altar item flag from AltarManager.instance. p1 to p3
 * pick playerOneItems slots 0 to 2, and p4 to p6 pick playerTwoItems slots 0 to 2. If several
 * flags are set, the last one in that order wins; with none set, isVisible stays false.
 */
using UnityEngine;

public class UIAltarElements : MonoBehaviour
{
    public bool p1;
    public bool p2;
    public bool p3;
    public bool p4;
    public bool p5;
    public bool p6;
    SpriteRenderer myImage;
    public Sprite[] Feedback;
    bool isVisible;

    AltarManager AltarManagerInstance;

	// Use this for initialization
	void Start ()
    {
        AltarManagerInstance = AltarManager.instance;
        myImage = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(p1)
        {
            isVisible = AltarManagerInstance.playerOneItems[0];
        }
        if (p2)
        {
            isVisible = AltarManagerInstance.playerOneItems[1];
        }
        if (p3)
        {
            isVisible = AltarManagerInstance.playerOneItems[2];
        }
        if (p4)
        {
            isVisible = AltarManagerInstance.playerTwoItems[0];
        }
        if (p5)
        {
            isVisible = AltarManagerInstance.playerTwoItems[1];
        }
        if (p6)
        {
            isVisible = AltarManagerInstance.playerTwoItems[2];
        }

        if (isVisible)
        {
            // Opaque white shows the sprite in its own colors, and transparent black hides it
            // while the renderer stays enabled.
            myImage.color = new Color(1, 1, 1, 1);
        }
        else
        {
            myImage.color = new Color(0, 0, 0, 0);
        }

	}
}
