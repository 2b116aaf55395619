/*
 * Runs the in-game pause menu. Escape or PauseGame fades the menu in over a chain of delayed
 * Invoke calls, and escape again restarts the game. ResumeGame fades it out and then deactivates
 * it. The paused flag is recomputed every frame from whether the menu object is active. A separate
 * pause button is shown only on mobile builds.
 */
using UnityEngine.UI;
using UnityEngine;
using Inklewriter.Unity;

public class PauseMenu : MonoBehaviour {

    public GameObject pauseMenuObj, pauseButton;
    public bool paused;
    public Image imgText, imgBg;
    public GameObject button1, button2;
    Color newColor;
    public bool buttonEnabled;
    InklewriterPlayer inkPlayer;


    void Awake()
    {
        inkPlayer = GetComponent<InklewriterPlayer>();
        newColor = new Color(1, 1, 1, 0.0f);
        // Hides the menu shortly after start; TurnOffMenu also shows the pause button while it is
        // still referenced.
        Invoke("TurnOffMenu",0.05f);
    }
   
    void Update()
    {
        if (Input.GetKeyDown("escape") && paused == false)
        {
            PauseGame();
        }
        // PauseGame only schedules the menu, so paused is still false in this frame and one press
        // cannot both pause and restart.
        if (Input.GetKeyDown("escape") && paused == true)
        {
            inkPlayer.RestartGame();
        }
        // paused becomes true only once ExecuteFade activates the menu, 0.2 s after PauseGame.
        if (pauseMenuObj.activeSelf == true)
        {
            paused = true;
        }
        else
        {
            paused = false;
        }
        if (SceneLoadManager.isMobileBuild == true && buttonEnabled == false && pauseButton != null)
        {
            pauseButton.SetActive(true);
            buttonEnabled = true;
        }
        else if (SceneLoadManager.isMobileBuild == false && pauseButton != null)
        {
            // On non-mobile builds the button is hidden and its reference is cleared, so later
            // checks skip it.
            pauseButton.SetActive(false);
            pauseButton = null;
        }
    }

    public void PauseGame()
    {
        if (pauseMenuObj != null && paused == false)
        {
            if (pauseButton != null)
            {
                pauseButton.SetActive(false);
            }
            button1.SetActive(false);
            button2.SetActive(false);
            imgBg.CrossFadeAlpha(0.0f, 0.1f, false);
            imgText.CrossFadeAlpha(0.0f, 0.1f, false);
            Invoke("ExecuteFade", 0.2f);
        }
    }

    public void ResumeGame()
    {
        if (pauseMenuObj != null && paused == true)
        {

            button1.SetActive(false);
            button2.SetActive(false);
            imgBg.CrossFadeAlpha(0.0f, 1, false);
            imgText.CrossFadeAlpha(0.0f, 1, false);
            // Deactivation waits for the 1 s fade-out to end.
            Invoke("TurnOffMenu", 1.0f);
        }
    }

    void ExecuteFade()
    {
      pauseMenuObj.SetActive(true);
      imgBg.CrossFadeAlpha(1, 1, false);
      imgText.CrossFadeAlpha(1, 1, false);
      // The buttons appear only after the 1 s fade-in.
      Invoke("ButtonsOn", 1.0f);
    }
    
    void ButtonsOn()
    {
        button1.SetActive(true);
        button2.SetActive(true);
    }

    void TurnOnMenu()
    {
        pauseMenuObj.SetActive(true);
        ButtonsOn();
    }

    void TurnOffMenu()
    {
        pauseMenuObj.SetActive(false);
        if (pauseButton != null)
        {
            pauseButton.SetActive(true);
        }
    }

}
