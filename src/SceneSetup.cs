/*
 * Applies per-scene settings at start. It publishes the mobile flag to SceneLoadManager and, in
 * the editor's note scene, marks it as loaded and shows the exit button a second later. It can
 * also reset the theme to default; when DefaultTheme is false, the stored theme is left unchanged.
 */
using UnityEngine;
using Inklewriter.Unity;

public class SceneSetup : MonoBehaviour {

    public bool EditorsNoteScene;
    public bool DefaultTheme;
    public SceneLoadManager slm;
    public GameObject exitButton;
    InklewriterPlayer inkPlayer;
    public bool mobileBuild;

	// Use this for initialization
	void Start () {
        if (mobileBuild)
        {
            SceneLoadManager.isMobileBuild = true;
        }
        else
        {
            SceneLoadManager.isMobileBuild = false;
        }

        slm = FindObjectOfType<SceneLoadManager>();
        inkPlayer = FindObjectOfType<InklewriterPlayer>();
        if (EditorsNoteScene == true)
        {
            slm.editorsNoteLoaded = true;
            Invoke("EnableExit", 1.0f);
        }
        if (DefaultTheme == true)
        {
            SceneLoadManager.defaultTheme = true;
        }
	}

    void EnableExit()
    {
        // exitButton only gates the call; the player creates the button itself.
        if (exitButton != null)
        {
            inkPlayer.LoadExitButton();
        }
    }

}
