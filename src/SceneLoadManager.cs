/*
 * Drives the main menu in two themes. The default (dark) theme uses the plain objects, and the
 * light theme uses the _W copies on a grey background. OnEnable sets up the music and shows the
 * current theme's set. The options and return actions cross-fade the titles and swap the button
 * and options panels. The theme actions switch the whole set. Static fields hold the theme, the
 * restart and load flags, and the mobile flag, so they keep their values across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoadManager : MonoBehaviour {

    /// <summary>
    /// Static so it keeps its value through the scene change that LoadPreviousGame starts.
    /// </summary>
    public static bool loadGame;

    public GameObject buttonMenu; 
    public GameObject optionsMenu;
    /// <summary>
    /// The _W fields are the light-theme counterparts of the plain ones; defaultTheme decides which
    /// set is shown.
    /// </summary>
    public GameObject buttonMenu_W;
    public GameObject optionsMenu_W;
    public GameObject Title1, Title2, Title3;
    public GameObject Title1_W, Title2_W, Title3_W;
    public bool editorsNoteLoaded;
    public Camera cam;
    /// <summary>
    /// When true, OnEnable silences the music and clears editorsNoteLoaded. Starting or loading a
    /// game sets it back to false.
    /// </summary>
    public static bool sceneRestart;
    public MuteMusic mm;
    /// <summary>
    /// Written by SceneSetup at scene start and read by PauseMenu.
    /// </summary>
    public static bool isMobileBuild;
    /// <summary>
    /// True means the plain (dark) set; false means the _W (light) set.
    /// </summary>
    public static bool defaultTheme = true;




    void OnEnable()
    {
        cam = Camera.main;
        mm = FindObjectOfType<MuteMusic>();
        // The audio source is re-enabled on each enable. Before MusicMuteOff runs, the volume is
        // set to zero when mMuteOff is set or when the scene is a restart.
        mm.audioSrc.enabled = true;
        if (MuteMusic.mMuteOff == true)
        {
            mm.audioSrc.volume = 0;
            mm.MusicMuteOff();
        }
        if (sceneRestart == true)
        {
            mm.audioSrc.volume = 0;
            mm.MusicMuteOff();
            editorsNoteLoaded = false;
        }
        // In the default theme only the light objects are hidden; the dark ones keep their scene
        // state.
        if (defaultTheme == true)
        {
            if (buttonMenu_W != null)
            {
                buttonMenu_W.SetActive(false);
            }
            if (optionsMenu_W != null)
            {
                optionsMenu_W.SetActive(false);
            }
            if (Title1_W != null)
            {
                Title1_W.SetActive(false);
            }
            if (Title2_W != null)
            {
                Title2_W.SetActive(false);
            }
            if (Title3_W != null)
            {
                Title3_W.SetActive(false);
            }
        }
        else
        {
            // The light theme hides every dark object, shows the light titles and leaves the light
            // button menu as it is.
            cam.backgroundColor = new Color32(206, 206, 206, 255);
            if (buttonMenu != null)
            {
                buttonMenu.SetActive(false);
            }
            if (optionsMenu != null)
            {
                optionsMenu.SetActive(false);
            }
            if (Title1 != null)
            {
                Title1.SetActive(false);
            }
            if (Title2 != null)
            {
                Title2.SetActive(false);
            }
            if (Title3 != null)
            {
                Title3.SetActive(false);
            }
            if (Title1_W != null)
            {
                Title1_W.SetActive(true);
            }
            if (Title2_W != null)
            {
                Title2_W.SetActive(true);
            }
            if (Title3_W != null)
            {
                Title3_W.SetActive(true);
            }
            if (optionsMenu_W != null)
            {
                optionsMenu_W.SetActive(false);
            }
        }
        // Title2 shows only on the options screen, where LoadOptionsMenu fades it in. Here it is
        // made transparent almost at once.
        if (Title2 != null && defaultTheme == true) 
        {
            Title2.GetComponent<Text>().CrossFadeAlpha(0, 0.05f, false);
        }
        if (Title2_W != null && defaultTheme == false)
        {
            Title2_W.GetComponent<Text>().CrossFadeAlpha(0, 0.05f, false);
        }
        if (optionsMenu != null)
        {
            optionsMenu.SetActive(false);
        }
    }

    public void StartNewGame()
    {
        sceneRestart = false;
        mm.MusicMuteOn();
        // Both branches load the same story scene. LoadScene takes effect on the next frame, so
        // the ad check below still runs.
        if (defaultTheme == false)
        {
            SceneManager.LoadScene("Seul(Alone)_White");
        }
        else
        {
            SceneManager.LoadScene("Seul(Alone)_White");
        }
        if (AdManager._adManager.allowAd)
        {
            AdManager._adManager.WatchAd();
        }

    }

    public void LoadPreviousGame()
    {
        sceneRestart = false;
        mm.MusicMuteOn();
        // Set before the load so that it is already in place when the new scene starts.
        loadGame = true;
        if (defaultTheme == true)
        {
            SceneManager.LoadScene("Seul(Alone)_White");
        }
        else
        {
            SceneManager.LoadScene("Seul(Alone)_White");
        }
        if (AdManager._adManager.allowAd)
        {
            AdManager._adManager.WatchAd();
        }
    }

    public void LoadOptionsMenu()
    {
        // Fades titles 1 and 3 out and Title2 in over 1.5 s, then swaps the button panel for the
        // options panel within the current theme's set.
        if (defaultTheme == true)
        {
            if (Title1 != null)
            {
                Title1.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (Title3 != null)
            {
                Title3.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (Title2 != null)
            {
                Title2.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (buttonMenu != null)
            {
                buttonMenu.SetActive(false);
            }
            if (optionsMenu != null)
            {
                optionsMenu.SetActive(true);
            }
        }
        else
        {
            if (Title1_W != null)
            {
                Title1_W.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (Title3_W != null)
            {
                Title3_W.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (Title2_W != null)
            {
                Title2_W.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (buttonMenu_W != null)
            {
                buttonMenu_W.SetActive(false);
            }
            if (optionsMenu_W != null)
            {
                optionsMenu_W.SetActive(true);
            }
        }
    }

    public void MenuReturn()
    {
        // The exact reverse of LoadOptionsMenu, for the current theme.
        if (defaultTheme == true)
        {
            if (Title1 != null)
            {
                Title1.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (Title3 != null)
            {
                Title3.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (Title2 != null)
            {
                Title2.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (buttonMenu != null)
            {
                buttonMenu.SetActive(true);
            }
            if (optionsMenu != null)
            {
                optionsMenu.SetActive(false);
            }
        }
        else
        {
            if (Title1_W != null)
            {
                Title1_W.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (Title3_W != null)
            {
                Title3_W.GetComponent<Text>().CrossFadeAlpha(1, 1.5f, false);
            }
            if (Title2_W != null)
            {
                Title2_W.GetComponent<Text>().CrossFadeAlpha(0, 1.5f, false);
            }
            if (buttonMenu_W != null)
            {
                buttonMenu_W.SetActive(true);
            }
            if (optionsMenu_W != null)
            {
                optionsMenu_W.SetActive(false);
            }
        }
    }

    public void LoadLightTheme()
    {
        if (defaultTheme == true)
        {
            
            // Switches to the light set: grey background, light button menu shown, options hidden,
            // and Title2_W made transparent. defaultTheme is flipped only at the end.
            Title1_W.SetActive(false);
            Title3_W.SetActive(false);
            cam.backgroundColor = new Color32(206, 206, 206, 255);
            buttonMenu_W.SetActive(true);
            optionsMenu_W.SetActive(false);
            Title1_W.SetActive(true);
            Title3_W.SetActive(true);
            Title2_W.SetActive(true);
            Title2_W.GetComponent<Text>().CrossFadeAlpha(0, 0.05f, false);
            buttonMenu.SetActive(false);
            optionsMenu.SetActive(false);
            Title1.SetActive(false);
            Title3.SetActive(false);
            Title2.SetActive(false);
            defaultTheme = false;
        }
        else
        {
            // Already light, so the call only returns to the main menu.
            MenuReturn();
        }
    }

    public void LoadDarkTheme()
    {
        if (defaultTheme == false)
        {
            // Mirror of LoadLightTheme: black background, dark set shown, light set hidden.
            Title1.SetActive(false);
            Title3.SetActive(false);
            cam.backgroundColor = new Color32(0, 0, 0, 255);
            buttonMenu.SetActive(true);
            optionsMenu.SetActive(false);
            Title1.SetActive(true);
            Title3.SetActive(true);
            Title2.SetActive(true);
            Title2.GetComponent<Text>().CrossFadeAlpha(0, 0.05f, false);
            buttonMenu_W.SetActive(false);
            optionsMenu_W.SetActive(false);
            Title1_W.SetActive(false);
            Title3_W.SetActive(false);
            Title2_W.SetActive(false);
            defaultTheme = true;
        }
        else
        {
            // Already dark, so the call only returns to the main menu.
            MenuReturn();
        }
    }

    public void LoadEditorsNote()
    {
        
        // Each theme has its own editor's note scene; the flag is still set because the load is
        // deferred to the next frame.
        if(defaultTheme == true)
        {
            SceneManager.LoadScene("EditorsNote");
            editorsNoteLoaded = true;
        }
        else
        {
            SceneManager.LoadScene("EditorsNote_White");
            editorsNoteLoaded = true;
        }
        
    }

    public void WatchVideoAd()
    {
        // No ad is requested unless the ad manager allows it.
        if (AdManager._adManager.allowAd) {
            AdManager._adManager.WatchAd();
        }
    }
}
