/*
 * Runs the game as a mobile build by setting the SYDER_PLATFORM and SYDER_SCREEN environment
 * variables before boot, and drives it with drags, clicks, holds and tilts given to Host.
 * TouchToLevel takes the touch path from ship selection to a running level. The tests then check
 * which input manager service was chosen and what each screen area does. The desktop test checks
 * that the same clicks do nothing with the PC input. Dispose clears both variables so that later
 * tests boot as desktop again.
 */
using System;
using Environment = System.Environment;
using ApplicationManager = telvaTro.Core.ApplicationManager;
using SyderRetro;
using UnityEngine;
using Xunit;

/// <summary>A mobile build (the platform setting) on a tablet's screen or a phone's.</summary>
public class TouchTests : IDisposable
{
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("SYDER_PLATFORM", null);
        Environment.SetEnvironmentVariable("SYDER_SCREEN", null);
    }

    static object Logic { get { return SyderRetroGame.current.logic.StateManager.Current; } }

    static ISyderInputManager Input { get { return ApplicationManager.Services.Get<ISyderInputManager>(); } }

    /// <summary>From the main menu to the level with the touch screen: a swipe picks the ship shown, a tap starts.</summary>
    static void TouchToLevel(string platform, string screen, string swipeTo)
    {
        Environment.SetEnvironmentVariable("SYDER_PLATFORM", platform);
        Environment.SetEnvironmentVariable("SYDER_SCREEN", screen);
        Host.Boot("wait 30", "press Return", "press Return", "wait 3", "press Return", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_ShipSelection>(Logic);
        // A drag from x 100 to x 300 swipes to Syder, and the reverse drag swipes back to Falco.
        Host.Run("drag 100 200 300 200 10", "wait 3");
        Assert.Equal("Syder", SyderRetroGame.current.logic.player.ship.Def.ID);
        // The ship's info and Start are on the screen, whatever its size.
        foreach (string line in new[] { "Speed: Fast", "Special: Smart bomb", "Start" })
            RunEndTests.OnScreen(line);
        Host.Run("drag 300 200 100 200 10", "wait 3");
        Assert.Equal("Falco", SyderRetroGame.current.logic.player.ship.Def.ID);
        // swipeTo either waits and keeps Falco or swipes once more to Syder before the tap that
        // starts.
        Host.Run(swipeTo, "wait 3", "click 200 200", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelIntro>(Logic);
        // A tap passes the intro's steps and the "Press Enter to start" panel, as Return does.
        Host.Run("wait 70", "click 200 200", "wait 30", "click 200 200", "wait 60");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        Assert.True(SyderRetroGame.current.paused);
        Host.Run("click 200 200", "wait 90");
        Assert.False(SyderRetroGame.current.paused);
    }

    [Fact]
    public void OnATabletTheTouchAreasMoveFireBombFlipGoBackAndSwitchTheStyle()
    {
        // With no screen size the iPhone platform picks the MOBILE input, while the phone test's
        // 480x320 picks IPHONE.
        TouchToLevel("iPhone", null, "wait 1");
        Assert.IsType<SyderInputManager_MOBILE>(Input);
        Transform ship = PlayerViewShip.current.shipGameObject.transform;
        float x = ship.position.x;
        // A drag on the screen's right part moves the ship more than 5 units to the right.
        Host.Run("drag 800 200 950 200 30");
        Assert.True(ship.position.x > x + 5);

        Host.Run("click 600 200");
        float fired = CombatTests.Stat("PlayerBulletsFired").floatValue;
        // Holding the mouse at 80,100 fires more bullets.
        UnityEngine.Hosting.Player.SetMouse(80, 100);
        Host.Run("hold Mouse0 30");
        Assert.True(CombatTests.Stat("PlayerBulletsFired").floatValue > fired);

        CombatTests.Stat("BombNumber").floatValue = 1;
        // A tap at 100,300 spends the one bomb.
        Host.Run("click 100 300", "wait 3");
        Assert.Equal(0, CombatTests.Stat("BombNumber").floatValue);

        int direction = PlayerViewShip.current.horizontalDirection;
        Host.Run("wait 400", "click 300 100", "wait 3");
        Assert.Equal(-direction, PlayerViewShip.current.horizontalDirection);

        string style = CameraManager.Self.selectedName;
        // A tap in the corner at 1008,752 switches the camera style, and one at 16,752 opens the
        // leave modal.
        Host.Run("click 1008 752", "wait 3");
        Assert.NotEqual(style, CameraManager.Self.selectedName);

        Host.Run("click 16 752", "wait 40");
        Assert.True(SyderRetroGame.current.paused);
        Assert.Contains("Leave the mission?", Host.Screen());
    }

    [Fact]
    public void OnAPhoneATiltMovesTheShipWhichFiresOnItsOwn()
    {
        TouchToLevel("iPhone", "480x320", "drag 100 200 300 200 10");
        Assert.IsType<SyderInputManager_IPHONE>(Input);
        Assert.Equal("Syder", SyderRetroGame.current.logic.player.ship.Def.ID);
        Transform ship = PlayerViewShip.current.shipGameObject.transform;
        Vector3 start = ship.position;
        // A tap and then a tilt move the ship, and bullets are fired without any fire input.
        Host.Run("click 240 160", "tilt 0.5 -0.5 0", "wait 60");
        Assert.NotEqual(start, ship.position);
        Assert.True(CombatTests.Stat("PlayerBulletsFired").floatValue > 0);
    }

    [Fact]
    public void OnADesktopItIsThePcInputAndAClickOnEmptySpaceIsNoOk()
    {
        // On a desktop, a click on empty space at 900,100 does not confirm, so ship selection
        // stays.
        Host.Boot("wait 30", "press Return", "press Return", "wait 3", "press Return", "press Return", "wait 3", "click 900 100", "wait 3");
        Assert.IsType<SyderInputManager_PC>(Input);
        Assert.IsType<SyderRetroLogicState_ShipSelection>(Logic);
        // The same click does not start play from the paused start panel, and with the mouse held
        // it fires nothing once play runs.
        Host.Run("press Return", "wait 3", "press Return", "wait 73", "press Return", "press Return", "wait 60", "click 900 100", "wait 90");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        Assert.True(SyderRetroGame.current.paused);
        Host.Run("press Return", "wait 90", "click 900 100", "hold Mouse0 30");
        Assert.Equal(0, CombatTests.Stat("PlayerBulletsFired").floatValue);
    }
}
