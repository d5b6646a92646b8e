/*
 * Drives the game from boot through the main menu, level selection, ship selection and the level
 * intro into play by passing input commands to Host, and checks the logic state, screen text and
 * ship positions along the way. The helpers build on each other. BootToLevelSelection opens the
 * level list. BootToIntro picks a level row and a ship row. StartTheLevel passes the intro and the
 * start panel, and BootToLevel runs the last two in turn. The other test classes reuse BootToIntro
 * and BootToLevel to reach a running level. Each helper ends on an IsType assertion on the current
 * logic state, so a broken menu path fails where it breaks.
 */
using SyderRetro;
using UnityEngine;
using Xunit;

public class NewGameTests
{
    /// <summary>
    /// Reads the logic state machine's current state anew on each access, so an assertion sees the
    /// state left by the last Host command.
    /// </summary>
    static object Logic { get { return SyderRetroGame.current.logic.StateManager.Current; } }


    static void BootToLevelSelection()
    {
        Host.Boot("wait 30", "press Return", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(Logic);
    }

    /// <summary>From the main menu to the intro of the level of the given row (unlocked) with the ship of the given row.</summary>
    internal static void BootToIntro(int shipRow, int levelRow = 0)
    {
        BootToLevelSelection();
        // Without this unlock, Return on the second row would only open the locked entry's info,
        // which has no Play, and the path would never reach ship selection.
        if (levelRow > 0) SyderRetroStats.Self.UnlockLevel("E2-thelongwayhome");
        // Each DownArrow moves the selection one row down; levelRow 1 is the second entry, E2.
        for (int i = 0; i < levelRow; i++) Host.Run("press DownArrow");
        // The first Return opens the level's info and the second presses Play, which leads to ship
        // selection.
        Host.Run("press Return", "press Return", "wait 3");
        // Row 1 is Falco, as the ship selection test below shows.
        for (int i = 0; i < shipRow; i++) Host.Run("press DownArrow");
        Host.Run("press Return", "wait 3", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelIntro>(Logic);
    }

    internal static void BootToLevel(int shipRow, int levelRow = 0)
    {
        BootToIntro(shipRow, levelRow);
        StartTheLevel();
    }

    /// <summary>From the level intro into the level, once the ship is free to fly.</summary>
    internal static void StartTheLevel()
    {
        // The order matters: the intro's timed steps come first, then the Returns it allows, then
        // the wait past the loading screen and the Return on the start panel. The last wait lets
        // play begin before the state is checked.
        Host.Run("wait 70", "press Return", "press Return", "wait 30", "press Return", "wait 150");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
    }

    [Fact]
    public void LevelSelectionListsTheCampaignAndLocksWhatIsLocked()
    {
        BootToLevelSelection();
        Assert.Contains("Everyone Has To Die", Host.Screen());
        Assert.Contains("The Long Way Home", Host.Screen());
        // The second row is locked, so its info shows the description and a Locked label with no
        // Play.
        Host.Run("press DownArrow", "press Return", "wait 2");
        Assert.Contains("Escort the convoy back to the fleet.", Host.Screen());
        Assert.Contains("Locked", Host.Screen());
        Assert.DoesNotContain("Play", Host.Screen());
        // Return on a locked entry's info only closes it, staying on level selection.
        Host.Run("press Return", "wait 2");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(Logic);

        // Unlocking writes the level ID into the LevelUnlocked player pref, and the same entry
        // then offers Play.
        SyderRetroStats.Self.UnlockLevel("E2-thelongwayhome");
        Host.Run("press UpArrow", "press Return", "wait 2");
        Assert.Contains("Play", Host.Screen());
        Assert.Contains("E2-thelongwayhome", PlayerPrefs.GetString("LevelUnlocked"));
    }

    [Fact]
    public void ShipSelectionShowsTheShipsTheirInfoAndGoesBack()
    {
        BootToLevelSelection();
        // Return opens the first level's info, and Return again presses Play.
        Host.Run("press Return", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_ShipSelection>(Logic);
        Assert.Contains("Falco", Host.Screen());
        Host.Run("press DownArrow", "press Return", "wait 2");
        Assert.Contains("Armor: Heavy", Host.Screen());
        Assert.Contains("Weapon: Plasma cannon", Host.Screen());
        // Opening the second ship's info already makes Falco the player's ship, before any Start.
        Assert.Equal("Falco", SyderRetroGame.current.logic.player.ship.Def.ID);
        Host.Run("press Escape", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(Logic);
    }

    [Fact]
    public void TheIntroPlaysItsStepsAndSkipsOnlyWhereAllowed()
    {
        BootToIntro(0);
        Assert.Contains("Everyone Has To Die", Host.Screen());
        // A Return early in the intro is not a skip: ten steps later the episode title has still
        // not appeared, and it only shows once the intro's own timing reaches it.
        Host.Run("press Return", "wait 10");
        Assert.DoesNotContain("Episode 1", Host.Screen());
        Host.Run("wait 60");
        Assert.Contains("Episode 1", Host.Screen());
        // From the episode title on, each Return moves one step, first to the briefing text and
        // then into the game.
        Host.Run("press Return", "wait 2");
        Assert.Contains("The enemy holds the orbit. Clear a path, pilot.", Host.Screen());
        Host.Run("press Return", "wait 2");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
    }

    [Fact]
    public void TheChosenShipFliesInsideTheGameAreaAfterTheLoadingScreen()
    {
        BootToIntro(1);
        // This stops on the start panel, where the game is paused and 30 steps of full right input
        // must leave the ship exactly where it was.
        Host.Run("wait 70", "press Return", "press Return", "wait 30");
        Assert.Contains("Press Enter to start", Host.Screen());
        Assert.True(SyderRetroGame.current.paused);
        Transform ship = PlayerViewShip.current.shipGameObject.transform;
        Vector3 start = ship.position;
        Host.Run("axis Horizontal 1 30");
        Assert.Equal(start, ship.position);
        Host.Run("press Return", "wait 90");
        Assert.False(SyderRetroGame.current.paused);
        Assert.Equal("Falco", PlayerViewShip.current.logic.Def.ID);

        Host.Run("axis Horizontal 1 60");
        // Once play has begun, 60 steps of full right input move the ship more than 15 units.
        Assert.True(ship.position.x > start.x + 15);
        // Holding up for 600 steps pins the ship on the game area's top edge, whose z is area.y +
        // area.height.
        Host.Run("axis Vertical 1 600");
        Rect area = LevelView.current.gameArea;
        Assert.Equal(area.y + area.height, ship.position.z);
        Host.Run("wait 300");
        // After 300 steps without input the camera has caught up to within 15 units of the ship on
        // x.
        Assert.True(Mathf.Abs(Camera.main.transform.position.x - ship.position.x) < 15);
        int direction = PlayerViewShip.current.horizontalDirection;
        Host.Run("press Flip");
        Assert.Equal(-direction, PlayerViewShip.current.horizontalDirection);
    }

    [Fact]
    public void EscapeInTheLevelAsksNoResumesYesLeavesForLevelSelection()
    {
        BootToLevel(0);
        // Ship row 0 starts at x 10 on the plane.
        Assert.Equal(new Vector3(10, 0, 0), PlayerViewShip.current.shipGameObject.transform.position);
        Host.Run("press Escape", "wait 40");
        Assert.True(SyderRetroGame.current.paused);
        Assert.Contains("Leave the mission?", Host.Screen());
        // RightArrow moves the modal's choice to No, and Return then resumes play unpaused.
        Host.Run("press RightArrow", "press Return", "wait 3");
        Assert.False(SyderRetroGame.current.paused);
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        // Return on the default choice leaves the mission for level selection and lifts the pause.
        Host.Run("press Escape", "wait 40", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(Logic);
        Assert.False(SyderRetroGame.current.paused);
    }
}
