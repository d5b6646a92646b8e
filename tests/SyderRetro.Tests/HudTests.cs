/*
 * Checks the in-level HUD by parsing the player's rendered object rows and screen text while
 * levels are played through the CombatTests and NewGameTests helpers. Box gives a HUD element's x,
 * y, width and height, so bars are checked by their width, and a missing element shows up as null
 * once it is destroyed.
 */
using System.Linq;
using SyderRetro;
using UnityEngine;
using Xunit;

public class HudTests
{
    /// <summary>The rendered object of that exact name: "x y w h name" split, or null.</summary>
    static float[] Box(string name)
    {
        // Matching the end of the row after two spaces picks the object with that exact name, not
        // one whose name only contains it.
        string row = UnityEngine.Hosting.Player.Objects(name).FirstOrDefault(r => r.EndsWith("  " + name));
        return row == null ? null : row.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Take(4).Select(float.Parse).ToArray();
    }

    static string Screen() { return Host.Screen(); }

    [Fact]
    public void TheLeftStatusFollowsHealthBombChargeBombsAndLives()
    {
        WaveLogic wave = CombatTests.PlayE1UntilTheLineComes();
        // A full health bar is 166 wide, and an uncharged energy bar is 1 wide.
        Assert.Equal(166, Box("energy_healthBar")[2]);
        Assert.Equal(1, Box("energy_energyBar")[2]);
        Assert.Contains("x3", Screen());

        Host.Run("hold Space 20", "wait 40");
        Assert.True(Box("energy_energyBar")[2] > 1);
        // Setting the charge to 99 lets the next hold of Space drop a bomb, leaving one bomb on
        // the row at that height.
        CombatTests.Stat("BombCharge").floatValue = 99;
        Host.Run("hold Space 10", "wait 40");
        Assert.Contains("  x1", Screen().Split('\n').First(l => l.Contains(" 429 ")));

        Assert.True(Host.RunUntil(() => CombatTests.Ship.health < 100, 600));
        Host.Run("wait 1");
        // The bar width is health over 100 times 166, rounded up: a health of 55 gives ceil(91.3)
        // = 92.
        Assert.Equal(Mathf.CeilToInt(CombatTests.Ship.health / 100 * 166), Box("energy_healthBar")[2]);
        Assert.True(Box("HitMaskS9") != null && GameObject.Find("HitMaskS9").renderer.material.GetColor("_TintColor").a > 0);

        CombatTests.Ship.health = 1;
        // Health 1 lets the next hit end the run, which must reach the lose outro within 900
        // frames.
        Assert.True(Host.RunUntil(() => SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_LevelOutro_Lose, 900));
        Assert.Null(Box("energy_healthBar"));
        // Return after the outro restarts the level, with one life fewer and a full health bar
        // again.
        Host.Run("wait 200", "press Return", "wait 200");
        Assert.IsType<SyderRetroLogicState_Game>(SyderRetroGame.current.logic.StateManager.Current);
        Assert.Contains("x2", Screen());
        Assert.Equal(166, Box("energy_healthBar")[2]);
    }

    [Fact]
    public void TheRightStatusAndTheTimerFollowTheLevel()
    {
        CombatTests.PlayE1UntilTheLineComes();
        Host.Run("hold Space 60");
        float points = SyderRetroStats.Self.GetLevelStat("Points").floatValue;
        Assert.True(points > 0);
        Host.Run("wait 1");
        // Points are shown zero-padded to eight digits, so 150 points appear as "00000150".
        Assert.Contains(string.Format("{0:00000000}", SyderRetroStats.Self.GetLevelStat("Points").floatValue), Screen());
        // The multiplier label is not shown before the stat is set to 1, and is shown as "X1"
        // after.
        Assert.DoesNotContain(" X1", Screen());
        SyderRetroStats.Self.GetLevelStat("PointsMultiplier").floatValue = 1;
        Host.Run("wait 1");
        Assert.Contains("X1", Screen());
        int seconds = (int)LevelLogic.current.timeLine.time;
        // The timer shows minutes and two-digit seconds of the level timeline, such as "Timer:
        // 0:07".
        Assert.Contains(string.Format("Timer: 0:{0:00}", seconds), Screen());
    }

    [Fact]
    public void ALevelThatSetsATimeCountsItDown()
    {
        NewGameTests.BootToLevel(0, 1);
        Host.Run("wait 120");
        Assert.Contains("Timer: 2:5", Screen());
    }

    [Fact]
    public void TheMinimapDotsFollowTheShipsAndAPingShowsItsCallout()
    {
        WaveLogic wave = CombatTests.PlayE1UntilTheLineComes();
        Host.Run("wait 30");
        // The fifth field of each row is the dot's own object name, which Box then looks up.
        string[] dots = UnityEngine.Hosting.Player.Objects("minimapdot").Select(r => r.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)[4]).ToArray();
        Assert.NotEmpty(dots);
        float[] before = dots.Select(d => Box(d)[0]).ToArray();
        Host.Run("wait 30");
        // At least one dot must have moved left during the 30 frames.
        Assert.Contains(dots.Select((d, i) => Box(d)[0] < before[i]), moved => moved);
        Assert.DoesNotContain("minimapping", Host.Run("objects minimapping"));
        wave.Ping("2");
        Host.Run("wait 2");
        Assert.Contains("minimapping", Host.Run("objects minimapping"));
        // The ping callout is gone again after 150 frames.
        Host.Run("wait 150");
        Assert.DoesNotContain("minimapping", Host.Run("objects minimapping"));
    }

    [Fact]
    public void AShipTargetedUntargetedAndTargetedAgainKeepsItsMinimapMarkerAndCallout()
    {
        WaveLogic wave = CombatTests.PlayE1UntilTheLineComes();
        Host.Run("wait 30");
        MiniMapViewerScript marker = wave.view.shipViews[0].shipGameObject.GetComponent<MiniMapViewerScript>();
        // Targeting, untargeting and targeting the same line again checks that the marker and
        // callouts come back after being cleared.
        foreach (string target in new[] { "true", "false", "true" })
        {
            wave.Target(target, "Line");
            Host.Run("wait 2");
            if (target == "false") continue;
            // A targeted ship's marker is its big dot, and it has a callout on screen or an arrow off it.
            Assert.NotNull(Box("minimapitem" + marker.myInstance));
            // Each callout or arrow row ends in the number of the ship it points at, so the count
            // of distinct numbers has to match the wave's ship count.
            string[] pointed = UnityEngine.Hosting.Player.Objects("minimaptarget").Select(r => System.Text.RegularExpressions.Regex.Match(r, @"\d+$").Value).Distinct().ToArray();
            Assert.Equal(wave.shipLogics.Count, pointed.Length);
        }
    }

    [Fact]
    public void ABossShowsItsHpBarThatShrinksAsItIsHit()
    {
        NewGameTests.BootToLevel(0, 1);
        LevelLogic.current.ChangeState("Boss");
        // The boss wave can take up to 60 frames to appear after the state change, and the extra
        // 70 frames let its bar show up.
        Assert.True(Host.RunUntil(() => WaveTests.Wave("W_Boss") != null, 60));
        Host.Run("wait 70");
        float[] full = Box("energyBoss01Enemy0_energyBar");
        Assert.NotNull(full);
        WaveTests.Wave("W_Boss").shipLogics[0].health = 200;
        Host.Run("wait 1");
        // Health set to 200 has to draw the bar at half its full width, within 1 pixel.
        Assert.Equal(full[2] / 2, Box("energyBoss01Enemy0_energyBar")[2], 1f);
        WaveTests.Wave("W_Boss").shipLogics[0].health = 0;
        Host.Run("wait 5");
        Assert.Null(Box("energyBoss01Enemy0_energyBar"));
    }

    [Fact]
    public void AKillShowsItsPointsRising()
    {
        WaveLogic wave = CombatTests.PlayE1UntilTheLineComes();
        Host.Run("hold Space 30");
        Assert.True(Host.RunUntil(() => Screen().Contains(" 100"), 200));
    }

    [Fact]
    public void TheHudLeavesWithTheLevel()
    {
        // Leaving through the pause menu must take down the bars, the minimap frame and the timer
        // along with the level.
        NewGameTests.BootToLevel(0);
        Assert.NotNull(Box("energy_healthBar"));
        Host.Run("press Escape", "wait 40", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(SyderRetroGame.current.logic.StateManager.Current);
        Assert.Null(Box("energy_healthBar"));
        Assert.Null(Box("minimapframe"));
        Assert.DoesNotContain("Timer", Screen());
    }
}
