// Does Unity's part for Seul (Alone): builds each scene in code as Unity would load it, runs frames,
// turns typed commands into the clicks and keys a player would give, and prints what the screen shows.
using System.Collections.Generic;
using System.Linq;
using Inklewriter.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Padded with a space at each end, as is each word, so the lookup in Command matches whole words
/// only: "new" finds " new ", while "ne" or "new game" finds nothing. Each word except esc is also
/// the name of the object that Command clicks.
/// </summary>
public static class Host
{
    const string commands = " new continue options back light dark note ad esc pause resume restart exit ";

    /// <summary>
    /// Prints the first screen, then one screen per input line until standard input ends. Passing
    /// --mobile builds every scene as the mobile build.
    /// </summary>
    public static void Main(string[] args)
    {
        System.Console.WriteLine(Start(args.Contains("--mobile")));
        for (string line; (line = System.Console.ReadLine()) != null;)
            System.Console.WriteLine(Command(line.Trim()));
    }

    /// <summary>
    /// Registers a builder for each scene name in Engine.scenes, then loads MainMenu and returns
    /// its first screen. The builders capture mobile, so every later load keeps the same build,
    /// such as a restart to MainMenu. Calling Start again replaces the builders and reloads the
    /// menu.
    /// </summary>
    public static string Start(bool mobile)
    {
        Engine.scenes["MainMenu"] = () =>
        {
            Camera();
            Music();
            // allowAd follows the build: the ad test expects Watch Video Ad to show an ad only on
            // mobile.
            Make("AdManager").AddComponent<AdManager>().allowAd = mobile;
            var slm = Make("SceneLoadManager").AddComponent<SceneLoadManager>();
            // Builds every button and title twice, the second set with a "_W" suffix. Each set is
            // stored in the SceneLoadManager field of the matching name.
            foreach (string w in new[] { "", "_W" })
            {
                var menu = Set(slm, "buttonMenu" + w, Make("ButtonMenu" + w));
                Make("new", menu, slm.StartNewGame, "New Game");
                Make("continue", menu, slm.LoadPreviousGame, "Continue");
                Make("options", menu, slm.LoadOptionsMenu, "Options");
                Make("note", menu, slm.LoadEditorsNote, "Editor's Note");
                Make("ad", menu, slm.WatchVideoAd, "Watch Video Ad");
                var options = Set(slm, "optionsMenu" + w, Make("OptionsMenu" + w));
                Make("light", options, slm.LoadLightTheme, "Light Theme");
                Make("dark", options, slm.LoadDarkTheme, "Dark Theme");
                Make("back", options, slm.MenuReturn, "Back");
                string[] titles = { "Seul", "Options", "(Alone)" };
                // Numbered from 1 to match the field names, so titles[i - 1] gives Title1 "Seul",
                // Title2 "Options" and Title3 "(Alone)".
                for (int i = 1; i <= 3; i++)
                    Set(slm, "Title" + i + w, Make("Title" + i + w)).AddComponent<Text>().text = titles[i - 1];
            }
            var setup = Make("Setup");
            setup.AddComponent<SceneSetup>().mobileBuild = mobile;
            var cursor = setup.AddComponent<uiMenuCursor>();
            // The desktop test expects the cursor at 16,16, which is half of this 32×32 texture.
            cursor.cursorTexture = new Texture2D { width = 32, height = 32 };
            cursor.autoCenterHotSpot = true;
            cursor.mobileBuild = mobile;
        };
        Engine.scenes["Seul(Alone)_White"] = () =>
        {
            // A white background (255,255,255) for the story, where the other scenes use black.
            Camera(255);
            var ink = Player("story");
            var pause = ink.gameObject.AddComponent<PauseMenu>();
            // The pause menu's parts are children of this object, so activeInHierarchy shows or
            // hides them together with it.
            pause.pauseMenuObj = Make("PauseMenu");
            pause.imgBg = Picture("Background", pause.pauseMenuObj);
            pause.imgText = Picture("Paused", pause.pauseMenuObj);
            pause.button1 = Make("resume", pause.pauseMenuObj, pause.ResumeGame, "Resume");
            pause.button2 = Make("restart", pause.pauseMenuObj, ink.RestartGame, "Restart");
            // Made with no parent, so it is not hidden along with the pause menu.
            pause.pauseButton = Make("pause", null, pause.PauseGame, "||");
            Make("Setup").AddComponent<SceneSetup>().mobileBuild = mobile;
        };
        // Both note scenes share one builder and differ only in the scene name that Engine.scene
        // reports.
        foreach (string note in new[] { "EditorsNote", "EditorsNote_White" })
            Engine.scenes[note] = () =>
            {
                Camera();
                Music();
                Make("SceneLoadManager").AddComponent<SceneLoadManager>();
                var ink = Player("note");
                ink.exitButton = Make("exit", null, ink.RestartGame, "Exit");
                // Starts hidden; the test expects it to appear only once two simulated seconds
                // have passed.
                ink.exitButton.SetActive(false);
                var setup = Make("Setup").AddComponent<SceneSetup>();
                setup.EditorsNoteScene = true;
                setup.exitButton = ink.exitButton;
                setup.mobileBuild = mobile;
            };
        Engine.LoadScene("MainMenu");
        return Run();
    }

    /// <summary>
    /// Turns one typed command into the input a player would give. A number clicks an Option
    /// button, a listed word clicks the first active object of that name, and esc presses the
    /// escape key. Then it runs frames and returns the new screen.
    /// </summary>
    public static string Command(string command)
    {
        GameObject target = null;
        // n - 1 turns the 1-based number into an index. A 0, a negative number or one past the
        // options, e.g. "3" with two shown, gives null and the no-button reply.
        if (int.TryParse(command, out int n))
            target = Engine.Active().Where(o => o.name == "Option").ElementAtOrDefault(n - 1);
        else if (commands.Contains(" " + command + " "))
            target = Engine.Active().FirstOrDefault(o => o.name == command);
        else
            return "Unknown command: " + command;
        // Checked before the null test because no object is named esc. The key counts only during
        // the first frame of Run, since Engine.Frame clears it after each frame.
        if (command == "esc")
            Input.keyDown = "escape";
        else if (target == null)
            return "No " + command + " button on the screen.";
        else
            target.GetComponent<Button>().onClick.Invoke();
        return Run();
    }

    static string Run()
    {
        // Sixty frames of 0.05 s advance three simulated seconds. That lets the one-second music
        // fade-in and the two-second delayed exit button settle before the screen is printed.
        for (int i = 0; i < 60; i++) Engine.Frame(0.05f);
        var cam = UnityEngine.Camera.main.backgroundColor;
        var music = Object.FindObjectOfType<MuteMusic>();
        // The header gives the scene, the camera colour back on a 0–255 scale, the music volume
        // when a MuteMusic is active, and the cursor state.
        var lines = new List<string> { $"== {Engine.scene} | camera {cam.r * 255:0},{cam.g * 255:0},{cam.b * 255:0}"
            + (music ? $" | music {music.audioSrc.volume:0.##}" : "")
            + $" | cursor {(Cursor.visible ? "visible" : "hidden")} at {Cursor.hotSpot.x},{Cursor.hotSpot.y}" };
        foreach (var o in Engine.Active())
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Text counts only while its alpha is above 0, and an image only when it also has a
            // sprite, so a faded Graphic reads as hidden. A picture prints as its sprite name in
            // brackets, e.g. "Paused: [Paused]".
            string shown = (text && text.alpha > 0 ? " " + text.text : "") + (image && image.alpha > 0 && image.sprite ? " [" + image.sprite.name + "]" : "");
            if (shown != "") lines.Add(o.name + ":" + shown);
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// A click action turns the object into a button that also carries its label as Text, so Run
    /// prints it and Command can find it by name.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, System.Action click = null, string label = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent ? parent.transform : null;
        if (click != null)
        {
            o.AddComponent<Text>().text = label;
            o.AddComponent<Button>().onClick.AddListener(click);
        }
        return o;
    }

    // Sets an inspector field by its name, as Unity's serializer does.
    static GameObject Set(Object target, string field, GameObject value)
    {
        // GetField finds public fields only. For a name with no such field it returns null, and
        // the call then throws a NullReferenceException.
        target.GetType().GetField(field).SetValue(target, value);
        return value;
    }

    /// <summary>
    /// A shade of 0 gives black and 255 gives white; alpha is always fully opaque.
    /// </summary>
    static void Camera(byte shade = 0) => Make("Main Camera").AddComponent<Camera>().backgroundColor = new Color32(shade, shade, shade, 255);

    static void Music()
    {
        var music = Make("Music");
        // The AudioSource starts at volume 1, which the menu header prints as "music 1".
        music.AddComponent<MuteMusic>().audioSrc = music.AddComponent<AudioSource>();
    }

    static Image Picture(string name, GameObject parent)
    {
        var image = Make(name, parent).AddComponent<Image>();
        // Named after its object, so Run prints the picture as that name in brackets.
        image.sprite = new Sprite { name = name };
        return image;
    }

    static InklewriterPlayer Player(string story)
    {
        var ink = Make("Story").AddComponent<InklewriterPlayer>();
        ink.storyJson = Resources.Load<TextAsset>(story);
        ink.content = Make("Content").transform;
        var prefabs = Make("Prefabs");
        // The holder is inactive, so Run never lists the prefabs and Command cannot click them.
        // Instantiate's copies keep their own activeSelf and are parented under Content, so they
        // do show.
        prefabs.SetActive(false);
        var block = Make("Paragraph", prefabs);
        ink.textBlockPrefab = block.AddComponent<TextBlock>();
        ink.textBlockPrefab.text = block.AddComponent<Text>();
        ink.textBlockPrefab.image = block.AddComponent<Image>();
        // The empty action only makes Make add the Text and Button; each Instantiate copy gets a
        // fresh onClick without it.
        ink.optionPrefab = Make("Option", prefabs, delegate { }, "").GetComponent<Button>();
        return ink;
    }
}
