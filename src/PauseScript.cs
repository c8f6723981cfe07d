/*
 * Runs the pause menu and its two quit popups by toggling their Canvas components. The flags
 * paused and isInsidePause track state, while Time.timeScale freezes or resumes play. Pause
 * applies the paused flag to the menu, to isInsidePause and to the time scale. Public handlers for
 * the UI buttons switch between canvases. Update frees the cursor while any canvas shows and
 * reacts to the Cancel button.
 */
using UnityEngine.UI;
using UnityEngine;


public class PauseScript : MonoBehaviour {

    public Canvas popupMenu;
    public Canvas pauseMenu;
    public Canvas popupMmMenu;
    public GameObject Pause_Menu;
    public GameObject Quit_Menu;
    public GameObject Quit_MM_Menu;
    public Button quitFromPause;
    public Button resume;
    public Button quitMM;
    public Button reset;

    public bool clickedQuitMM = true;
    public bool paused;
    public bool isInsidePause;
    public bool canSwitchOnMouse;
    

    // Use this for initialization
    void Start () {
        // The panels stay active, and visibility is then controlled only through Canvas.enabled,
        // which starts false for all three.
        Pause_Menu.SetActive(true);
        Quit_Menu.SetActive(true);
        Quit_MM_Menu.SetActive(true);
        popupMenu = popupMenu.GetComponent<Canvas>();
        pauseMenu = pauseMenu.GetComponent<Canvas>();
        resume = resume.GetComponent<Button>();
        quitMM = quitMM.GetComponent<Button>();
        quitFromPause = quitFromPause.GetComponent<Button>();
        reset = reset.GetComponent<Button>();
        popupMenu.enabled = false;
        pauseMenu.enabled = false;
        popupMmMenu.enabled = false;
        isInsidePause = false;
        paused = false;

    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is reset to 1 here.
    /// </summary>
    public void reset_Game() {
        Application.LoadLevel(Application.loadedLevel);
        pauseMenu.enabled = false;
        Time.timeScale = 1;
        canSwitchOnMouse = true;

    }


    /// <summary>
    /// Setting paused false first makes Pause take its resume branch: it hides the menu, clears
    /// isInsidePause and sets time scale 1.
    /// </summary>
    public void resume_Game() {
        paused = false;
        Pause();
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }



    public void BacktoMainMenu() {
        pauseMenu.enabled = false;
        popupMmMenu.enabled = true;
    }

    public void Quit_From_Pause() {
        popupMenu.enabled = true;
        pauseMenu.enabled = false;
        // The quit button stays disabled while the popup is open; No_Press turns it back on.
        quitFromPause.enabled = false;       
    }

    public void Exit_Mm()
    {
        popupMmMenu.enabled = false;
        isInsidePause = false;
        paused = false;
        clickedQuitMM = true;
        Time.timeScale = 1;
        // The time scale is restored first, so build index 0 does not start frozen.
        Application.LoadLevel(0);
     
    }

    public void No_Press_Mm() {
        popupMmMenu.enabled = false;
        pauseMenu.enabled = true;
        quitMM.enabled = true;
    }

    public void Exit_Game() {
        Application.Quit();
        
    }

    /// <summary>
    /// The pause menu returns only when the popup was opened from inside it.
    /// </summary>
    public void No_Press() {
        popupMenu.enabled = false;
        if (isInsidePause)
        {
            pauseMenu.enabled = true;
            quitFromPause.enabled = true;
          
        }
        else
        {
          
        }
    }

    void Pause()
    {
        if (paused)
        {
            pauseMenu.enabled = true;
            isInsidePause = true;
            Time.timeScale = 0;
        }
        else
        {
            pauseMenu.enabled = false;
            isInsidePause = false;
            Time.timeScale = 1;
        }
    }



    // Update is called once per frame
    void Update () {

        // Any open canvas confines and shows the cursor and sets canSwitchOnMouse false.
        if (pauseMenu.enabled == true || popupMenu.enabled == true || popupMmMenu.enabled == true)
        {
            canSwitchOnMouse = false;
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;

        }
        else
        {
            canSwitchOnMouse = true;
        }
        //check if Escape is pressed and/or player is outside of the pause menu
        if (Input.GetButtonDown("Cancel"))
        {
            // Outside the menu, Cancel toggles pause; for example, paused false becomes true and
            // Pause shows the menu at time scale 0.
            if (isInsidePause == false)
            {
                paused = !paused;

                //lock the mouse on resume
                if (paused == false)
                {
                    Cursor.visible = false;
                    Cursor.lockState = CursorLockMode.Locked;
                }

                //trigger pause menu
                Pause();
            }
            else // if player is inside of the pause menu and we press Pause on anything but yes or no, resume the game
            {
                // Inside the menu, Cancel always resumes rather than toggling.
                paused = false;
                Pause();
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }

        }

    }
}
