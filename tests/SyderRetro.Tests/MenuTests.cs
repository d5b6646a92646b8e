/*
 * Drives the main menu and its submenus with key presses and clicks from a fresh boot, then checks
 * the current logic state, the screen text, the camera and the saved PlayerPrefs. Host.Restart
 * starts a new run, which is how saved options are shown to load at the next start. The rows are
 * New Game, Options, gfx, Leaderboards, Credits and Quit, and the arrow counts in the tests step
 * through that order, wrapping from the top to the bottom.
 */
using SyderRetro;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The current logic state, read again on every access so it reflects the last state change.
    /// </summary>
    static object Logic { get { return SyderRetroGame.current.logic.StateManager.Current; } }

    [Fact]
    public void MainMenuShowsTitleButtonsAndVersion()
    {
        Host.Boot("wait 30");
        string screen = Host.Screen();
        foreach (string text in new[] { "Main Menu", "New Game", "Options", "gfx: MODERN", "Leaderboards", "Credits", "Quit", "SyderRetro 1.0" })
            Assert.Contains(text, screen);
        // While the menu opens, the camera is still flying in from behind and from the left.
        Vector3 flying = Camera.main.transform.position;
        Assert.True(flying.z < -10 && flying.x < 0);
        // After 180 more frames the camera has settled at 0, 1, -10.
        Host.Run("wait 180");
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);
    }

    [Fact]
    public void KeyboardAndMouseChooseAmongTheButtons()
    {
        Host.Boot("wait 30", "press DownArrow", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_Options>(Logic);
        // New Game is the first row: 256 to 304 pixels from the top, that is 464 to 512 from the bottom.
        Host.Restart("wait 30", "click 274 490", "wait 3");
        Assert.IsType<SyderRetroLogicState_MainMenu_CampaignSelection>(Logic);
        Assert.Contains("Select Campaign", Host.Screen());
    }

    [Fact]
    public void GfxCyclesTheStyleAndRelabelsTheButton()
    {
        // Two DownArrows from New Game reach the gfx row, and Return switches it to RETRO, which
        // also renames the main camera.
        Host.Boot("wait 30", "press DownArrow", "press DownArrow", "press Return", "wait 2");
        Assert.Equal("RETRO", CameraManager.Self.selectedName);
        Assert.Contains("gfx: RETRO", Host.Screen());
        Assert.Equal("RETRO", Camera.main.name);
        Host.Run("press V", "wait 2");
        Assert.Equal("MODERN", CameraManager.Self.selectedName);
    }

    [Fact]
    public void OptionsAreSavedOnBackAndLoadedAtTheNextStart()
    {
        // Inside Options the arrows set difficulty to Hard, lower the quality and music volume,
        // and raise the fx volume.
        Host.Boot("wait 30", "press DownArrow", "press Return", "wait 3",
            "press RightArrow", "press DownArrow", "press DownArrow", "press LeftArrow",
            "press DownArrow", "press LeftArrow", "press DownArrow", "press RightArrow", "wait 2");
        Assert.Contains("difficulty: Hard", Host.Screen());
        Assert.Contains("music volume: 4", Host.Screen());
        // Escape is what saves the options, as the PlayerPrefs checks below it show.
        Host.Run("press Escape", "wait 3");
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
        Assert.Equal(2, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal(2, PlayerPrefs.GetInt("QualityLevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("SfxVolume"));
        // The in-memory difficulty is cleared before the restart, so "Hard" can only come back
        // from the saved prefs.
        OptionsManager.difficulty = 0;
        Host.Restart("wait 30", "press DownArrow", "press Return", "wait 3");
        string screen = Host.Screen();
        Assert.Contains("difficulty: Hard", screen);
        Assert.Contains("quality: Simple", screen);
        Assert.Contains("music volume: 4", screen);
        Assert.Contains("fx volume: 6", screen);
    }

    [Fact]
    public void AChangedResolutionAsksInAModalThatAnimatesWhilePaused()
    {
        // Changing the resolution and leaving Options opens a confirmation modal and pauses the
        // game.
        Host.Boot("wait 30", "press DownArrow", "press Return", "wait 3", "press DownArrow", "press RightArrow", "press Escape", "wait 2");
        Assert.True(SyderRetroGame.current.paused);
        TalriNoWindow window = TalriNo.instance().getComponent<TalriNoWindow>("modalWindow");
        int start = window.x;
        Host.Run("wait 40");
        // The modal's x keeps growing during the pause, so its slide-in animation runs while the
        // game is paused.
        Assert.True(window.x > start);
        Assert.Contains("Apply the new screen resolution?", Host.Screen());
        // Return accepts, which unpauses the game, returns to the main menu and stores the 1280
        // width.
        Host.Run("press Return", "wait 150");
        Assert.False(SyderRetroGame.current.paused);
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
        Assert.Equal(1280, UnityEngine.Screen.width);
        Assert.Equal(1280, PlayerPrefs.GetInt("ScreenW"));
    }

    [Fact]
    public void CreditsOpenAndBackReturns()
    {
        // Two UpArrows wrap from New Game to Quit and then to Credits.
        Host.Boot("wait 30", "press UpArrow", "press UpArrow", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_Credits>(Logic);
        Assert.Contains("see you space cowboy", Host.Screen());
        Host.Run("press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
    }

    [Fact]
    public void QuitAsksFirstNoReturnsToAFreshMenuYesEnds()
    {
        Host.Boot("wait 30", "press UpArrow", "press Return", "wait 60");
        Assert.Contains("Are you sure you want to quit?", Host.Screen());
        object before = Logic;
        // RightArrow picks No, which builds a new main menu state that is not paused, rather than
        // reusing the old one.
        Host.Run("press RightArrow", "press Return", "wait 3");
        Assert.NotSame(before, Logic);
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
        Assert.False(SyderRetroGame.current.paused);
        Assert.DoesNotContain("Are you sure", Host.Screen());
        // Confirming with Return at the Yes button asks the player to quit.
        Host.Run("press UpArrow", "press Return", "wait 60", "press Return", "wait 3");
        Assert.True(UnityEngine.Hosting.Player.QuitRequested);
    }
}
