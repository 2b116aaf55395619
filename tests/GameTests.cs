/*
 * Plays the game through Host as a player types it, asserting on the printed screens and the
 * captured console log. Every test shares the static Engine, Console and game flags, so the
 * assembly attribute turns off parallel runs. The constructor then resets that shared state: it
 * captures output, points persistentDataPath at a fresh temporary folder and resets
 * SceneLoadManager, MuteMusic and Cursor statics. Each test begins with Host.Start, which builds a
 * fresh MainMenu.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example host, as a player types it.
public class GameTests
{
    readonly StringWriter log = new StringWriter();
    readonly string save;

    public GameTests()
    {
        Console.SetOut(log);
        // The assignment sets the data folder; player.ser inside it is the save file that the
        // continue and saving tests write and read.
        save = (Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName) + "/player.ser";
        SceneLoadManager.defaultTheme = true;
        SceneLoadManager.loadGame = SceneLoadManager.sceneRestart = MuteMusic.mMuteOff = false;
        Cursor.visible = true;
    }

    /// <summary>
    /// Single throws unless exactly one object in the current scene has this name.
    /// </summary>
    static bool Active(string name) => Engine.objects.Single(o => o.name == name).activeSelf;

    [Fact]
    public void MenuOpensDarkWithMusicAndKeepsTheLightTheme()
    {
        string menu = Host.Start(false);
        Assert.StartsWith("== MainMenu | camera 0,0,0 | music 1", menu);
        Assert.DoesNotContain("_W", menu);
        Host.Command("options");
        Host.Command("light");
        // Starting again reloads MainMenu, and the light theme chosen before still shows its "_W"
        // title.
        Assert.Contains("Title1_W: Seul", Host.Start(false));
    }

    [Fact]
    public void OptionsAndBackInEitherTheme()
    {
        Host.Start(false);
        Assert.Contains("Title2: Options", Host.Command("options"));
        Host.Command("light");
        Assert.Contains("Title2_W: Options", Host.Command("options"));
        Assert.Contains("new: New Game", Host.Command("back"));
    }

    [Fact]
    public void ThemesSwapCameraAndObjects()
    {
        Host.Start(false);
        Host.Command("options");
        Assert.Contains("camera 206,206,206", Host.Command("light"));
        Assert.True(Active("Title3_W") && !Active("Title3"));
        Host.Command("options");
        Assert.Contains("camera 0,0,0", Host.Command("dark"));
        Assert.True(Active("Title3") && !Active("Title3_W"));
    }

    [Fact]
    public void NewGameMutesTheMusicAndLoadsTheStory()
    {
        Host.Start(false);
        Assert.StartsWith("== Seul(Alone)_White", Host.Command("new"));
        Assert.True(MuteMusic.mMuteOff);
    }

    [Fact]
    public void ContinueReplaysTheSavedChoices()
    {
        // A save holding one earlier choice, the second option (index 1).
        File.WriteAllText(save, "{\"optionIndexes\":[1]}");
        Host.Start(false);
        Assert.Contains("The tide rises", Host.Command("continue"));
    }

    [Fact]
    public void ContinueWithoutOrWithACorruptSaveStartsTheStoryAnew()
    {
        Host.Start(false);
        Assert.Contains("Option: Light the lamp", Host.Command("continue"));
        // A missing save is logged through the "Error: " prefix of Debug.LogError, and the story
        // still opens at its start.
        Assert.Contains("Error: File doesnt exist.", log.ToString());
        File.WriteAllText(save, "{not json");
        Host.Start(false);
        Assert.Contains("Option: Light the lamp", Host.Command("continue"));
    }

    [Fact]
    public void EditorsNoteShowsItsExitAfterASecondAndExitsToTheMenu()
    {
        Host.Start(false);
        Assert.StartsWith("== EditorsNote |", Host.Command("note"));
        Assert.StartsWith("== MainMenu", Host.Command("exit"));
        Host.Command("options");
        Host.Command("light");
        Assert.StartsWith("== EditorsNote_White", Host.Command("note"));
        // Loads the note directly and steps by hand: after 1.8 simulated seconds the exit stays
        // hidden, and after 2.0 it shows.
        Engine.LoadScene("EditorsNote");
        Engine.Frame(0.9f);
        Engine.Frame(0.9f);
        Assert.False(Active("exit"));
        Engine.Frame(0.2f);
        Assert.True(Active("exit"));
    }

    [Fact]
    public void VideoAdOnlyWhereAllowed()
    {
        Host.Start(false);
        Host.Command("ad");
        // On desktop the ad command prints nothing from the ad service; the mobile build does.
        Assert.DoesNotContain("video ad", log.ToString());
        Host.Start(true);
        Host.Command("ad");
        Assert.Contains("video ad", log.ToString());
    }

    [Fact]
    public void CursorIsCentredOnDesktopAndHiddenOnMobile()
    {
        Assert.Contains("cursor visible at 16,16", Host.Start(false));
        Assert.Contains("cursor hidden", Host.Start(true));
    }

    [Fact]
    public void StoryShowsParagraphsAndOptionsAndEndsWithoutOptions()
    {
        Host.Start(false);
        string story = Host.Command("new");
        Assert.Contains("Paragraph:     You wake in the lighthouse. The lamp is <b>dark</b> and the sea is <i>silent</i>.", story);
        // The image paragraph prints its sprite name in brackets, followed by the options in story
        // order.
        Assert.Contains("by the inklewriter lamp: 'Back soon.' [window]\nOption: Light the lamp\nOption: Go down", story);
        // "1" picks the first option, which leads to an ending with no options.
        string end = Host.Command("1");
        Assert.Contains("Paragraph:     The lamp turns.", end);
        Assert.DoesNotContain("Option:", end);
    }

    [Fact]
    public void EveryChoiceIsSaved()
    {
        Host.Start(false);
        Host.Command("new");
        Host.Command("2");
        // Typing "2" picks the second option, saved as the zero-based index 1.
        Assert.Equal("{\"optionIndexes\":[1]}", File.ReadAllText(save));
    }

    [Fact]
    public void EscapePausesResumeResumesAndEscapeWhilePausedReturnsToTheMenu()
    {
        Host.Start(false);
        Host.Command("new");
        // The first esc pauses and shows the pause menu's parts in order.
        Assert.Contains("Paused: [Paused]\nresume: Resume\nrestart: Restart", Host.Command("esc"));
        Assert.DoesNotContain("Paused", Host.Command("resume"));
        // A second esc while paused leaves for the menu, whose music is back at full volume within
        // Run's three seconds.
        Host.Command("esc");
        Assert.StartsWith("== MainMenu | camera 0,0,0 | music 1", Host.Command("esc"));
    }

    [Fact]
    public void PauseButtonOnlyOnMobile()
    {
        Host.Start(false);
        // The pause button is built in both builds but shows only on mobile.
        Assert.DoesNotContain("pause:", Host.Command("new"));
        Host.Start(true);
        Assert.Contains("pause: ||", Host.Command("new"));
        Assert.Contains("resume: Resume", Host.Command("pause"));
    }
}
