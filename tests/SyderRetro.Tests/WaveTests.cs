/*
 * Plays levels E1 and E2 and checks the enemy waves: their formation and motion, the level
 * script's timing and states, fading ships, bullets cleared on leaving, chunk dialogue, pause,
 * rails, fixed placeholders, boss scripts and volleys. Waves are looked up by def ID among the
 * level logic's waves. The player ship is usually flown up out of the way first, and GODMODE keeps
 * it alive while the waves play out.
 */
using System.Linq;
using SyderRetro;
using UnityEngine;
using Xunit;

public class WaveTests
{
    static LevelLogic Level { get { return LevelLogic.current; } }

    /// <summary>
    /// Gives null until a wave with that ID is among the level's waves.
    /// </summary>
    internal static WaveLogic Wave(string id) { return Level.waves.FirstOrDefault(w => w.waveDef.ID == id); }

    /// <summary>The level's ships in play.</summary>
    internal static System.Collections.Generic.IEnumerable<GenericViewShip> Ships() { return Level.waves.SelectMany(w => w.view.shipViews).Where(s => s.shipGameObject != null); }

    static void FlyTheShipOutOfTheWay() { Host.Run("axis Vertical 1 120"); }

    [Fact]
    public void WavesEnterFromTheRightInTheirFormationMoveAndTurnAtTheEdges()
    {
        NewGameTests.BootToLevel(0);
        FlyTheShipOutOfTheWay();
        Assert.True(Host.RunUntil(() => Wave("W_Line") != null, 300));
        Host.Run("wait 2");
        Transform[] ships = Wave("W_Line").view.shipViews.Select(s => s.myTransform).ToArray();
        Assert.Equal(4, ships.Length);
        for (int i = 1; i < ships.Length; i++)
        {
            // The four W_Line ships are spaced 6 units apart on x at one z, each within 0.5.
            Assert.Equal(6, ships[i].position.x - ships[i - 1].position.x, 0.5f);
            Assert.Equal(ships[0].position.z, ships[i].position.z, 0.5f);
        }
        // They enter from the right, with the first one past 80% of the screen width.
        Assert.True(Camera.main.WorldToScreenPoint(ships[0].position).x > Screen.width * 0.8f);
        Assert.Contains("DartEnemy", Host.Run("objects Dart"));

        float x = ships[0].position.x;
        Host.Run("wait 60");
        // They fly left by more than 8 units in 60 steps, and the first one turns to direction 1
        // within 2 units of the game area's left edge.
        Assert.True(ships[0].position.x < x - 8);
        GenericViewShip first = Wave("W_Line").view.shipViews[0];
        Assert.True(Host.RunUntil(() => first.horizontalDirection == 1, 600));
        Assert.True(first.myTransform.position.x < LevelView.current.gameArea.x + 2);
    }

    [Fact]
    public void TheScriptWaitsOnDelaysRepeatsOnItsPeriodAndMovesOnWhenTheWavesAreGone()
    {
        NewGameTests.BootToLevel(0);
        FlyTheShipOutOfTheWay();
        SyderRetroGame.GODMODE = true;
        // A state the level does not hold is refused, and the level's script runs on.
        string state = Level.CurrentStateID;
        Level.ChangeState("NoSuchState");
        Assert.Equal(state, Level.CurrentStateID);
        Assert.Null(Wave("W_HLine"));
        Assert.True(Host.RunUntil(() => Wave("W_HLine") != null, 1200));
        // W_HLine appears at 15 on the level's timeline, within 0.2.
        Assert.InRange(Level.timeLine.time, 15, 15.2f);
        Assert.True(Host.RunUntil(() => Level.timeLine.time > 25.5f, 900));
        // Past 25.5 the script is still in Play with W_Fixed out. Once the waves are gone it moves
        // to Final, which starts with no waves and spawns W_Circle right after.
        Assert.Equal("Play", Level.CurrentStateID);
        Assert.NotNull(Wave("W_Fixed"));
        Assert.True(Host.RunUntil(() => Level.CurrentStateID == "Final", 300));
        Assert.Empty(Level.waves);
        Host.Run("wait 2");
        Assert.NotNull(Wave("W_Circle"));
        // The ended waves' ships fade out with their logic's last state, the turrets' views reading it.
        Host.Run("wait 120");
        // No exception may be written to Host.Output while the ships fade.
        Assert.DoesNotContain("Exception", Host.Output.ToString());
    }

    [Fact]
    public void LeavingALevelReleasesWhatWasFiredAndABossBarGoneWithTheHudIsLeftAlone()
    {
        NewGameTests.BootToLevel(0, 1);
        FlyTheShipOutOfTheWay();
        Level.SpawnWave("W_Boss");
        Host.Run("wait 60");
        GenericLogicShip boss = Wave("W_Boss").shipLogics[0];
        // The player ship is destroyed and the HUD goes. Changing the boss's health afterwards
        // must not fail on the boss bar that went with the HUD.
        CombatTests.Ship.health = 0;
        Assert.True(Host.RunUntil(() => InGameHUD.current == null, 300));
        boss.attributes.GetAttribute("Health").floatValue -= 10;

        // A new run fires torpedoes, and leaving for level selection removes every one of them
        // from the scene.
        NewGameTests.BootToLevel(0);
        Assert.Contains("Torpedo", Host.Run("hold Space 3", "objects Torpedo"));
        Host.Run("press Escape", "wait 40", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelSelection>(SyderRetroGame.current.logic.StateManager.Current);
        Assert.DoesNotContain("Torpedo", Host.Run("objects Torpedo"));
    }

    [Fact]
    public void EnteringAChunkShowsTheDialogueWhichGoesAway()
    {
        NewGameTests.BootToLevel(0);
        Host.Run("axis Horizontal 1 250");
        // Flying right enters chunk 1, whose dialogue appears and is gone 320 steps later.
        Assert.True(Host.RunUntil(() => Host.Screen().Contains("Turrets ahead. Keep moving."), 600));
        Assert.Equal("1", ChunkColliderScript.CurrentPlayerChunk.Def.ID);
        Host.Run("wait 320");
        Assert.DoesNotContain("Turrets ahead", Host.Screen());
    }

    [Fact]
    public void ACircleWaveTurnsAndHoldsStillWhileThePlayerPauses()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        FlyTheShipOutOfTheWay();
        Level.SpawnWave("W_Circle");
        Host.Run("wait 30");
        Transform ship = Wave("W_Circle").view.shipViews[0].myTransform;
        Vector3 before = ship.position;
        Host.Run("wait 10");
        Assert.NotEqual(before, ship.position);
        // While paused, the wave's ship positions stay exactly the same.
        Host.Run("press Escape", "wait 40");
        Assert.True(SyderRetroGame.current.paused);
        before = ship.position;
        Host.Run("wait 30");
        Assert.Equal(before, ship.position);
    }

    [Fact]
    public void AJellySporeRetreatsFromAShieldedShipThenWavesOnFromWhereItStopped()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        // The shield power-up is put on the player's ship before the wave spawns.
        LevelLogic.current.SpawnPowerUpOnGameObject("Shield", PlayerViewShip.current.shipGameObject.name);
        Level.SpawnWave("W_VLine");
        Host.Run("wait 45");
        // Picks the spore nearest the screen's horizontal middle.
        GenericViewShip spore = Wave("W_VLine").view.shipViews.OrderBy(v => System.Math.Abs(Camera.main.WorldToScreenPoint(v.myTransform.position).x - Screen.width / 2)).First();
        Transform ship = PlayerViewShip.current.shipGameObject.transform;
        // The shielded ship sits 7 units above the spore for one step and then moves 40 units
        // away, so only the spore's own motion is measured.
        ship.position = spore.myTransform.position + new Vector3(0, 0, 7);
        Host.Run("wait 1");
        ship.position = spore.myTransform.position + new Vector3(0, 0, 40);
        float z = spore.myTransform.position.z;
        for (int frame = 0; frame < 120; frame++)
        {
            Host.Run("wait 1");
            // dz is one step's z change: for 55 steps it may not rise above 0.01, and after that
            // each step must stay under 4 units.
            float dz = spore.myTransform.position.z - z;
            // A second of steady retreat, then the wave goes on from there, with no jump back.
            Assert.True(frame < 55 ? dz <= 0.01f : System.Math.Abs(dz) < 4);
            z = spore.myTransform.position.z;
        }
    }

    [Fact]
    public void FixedShipsStayOnTheirPlaceholders()
    {
        NewGameTests.BootToLevel(0);
        Assert.True(Host.RunUntil(() => Wave("W_Fixed") != null, 300));
        Host.Run("wait 120");
        GameObject station = GameObject.Find("Station");
        foreach (GenericViewShip ship in Wave("W_Fixed").view.shipViews)
            Assert.Equal(station.transform.Find("PH" + ship.logic.index).position, ship.myTransform.position);
    }

    [Fact]
    public void E2sBossVolleysFlyPastItsStandingTurretsAndHitTheShip()
    {
        NewGameTests.BootToLevel(0, 1);
        SyderRetroGame.GODMODE = true;
        FlyTheShipOutOfTheWay();
        Assert.True(Host.RunUntil(() => Wave("W_Capital") != null, 2000));
        GenericViewShip boss = Wave("W_Boss").view.shipViews[0];
        Transform ship = PlayerViewShip.current.myTransform;
        // The ship steers onto the path of the battery's next bullet until one is released on it.
        for (int frame = 0; frame < 900; frame++)
        {
            // The three battery ships stay standing while the volleys pass.
            Assert.Equal(3, Wave("W_Capital").shipLogics.Count);
            Bullet[] volley = BulletFactory.Self._activeBullets.OfType<Bullet>()
                .Where(b => b.owner != null && b.owner.ownerShip == boss).ToArray();
            Bullet next = volley.Where(b => b.bulletGameObject.transform.position.x > ship.position.x)
                .OrderBy(b => b.bulletGameObject.transform.position.x).FirstOrDefault();
            Bullet[] close = volley.Where(b => Vector3.Distance(b.bulletGameObject.transform.position, ship.position) < 2).ToArray();
            float dz = next == null ? 0 : next.bulletGameObject.transform.position.z - ship.position.z;
            float health = CombatTests.Ship.health;
            // Steers one step up or down toward the z of the nearest boss bullet still to the
            // right of the ship, and holds still when it is within 0.5.
            Host.Run(System.Math.Abs(dz) > 0.5f ? "axis Vertical " + System.Math.Sign(dz) + " 1" : "wait 1");
            // A hit is a bullet that was within 2 units before the step, is no longer active, and
            // came with a drop in health; at that moment the ship must be more than 20 units left
            // of the leftmost battery ship.
            if (close.Any(b => !BulletFactory.Self._activeBullets.Contains(b)) && CombatTests.Ship.health < health)
            {
                Assert.True(ship.position.x < Wave("W_Capital").view.shipViews.Min(t => t.myTransform.position.x) - 20);
                return;
            }
        }
        Assert.Fail("no bullet of the boss's battery reached the ship");
    }

    [Fact]
    public void AShipCrossingARailNodeFollowsTheRailThenGoesBackToItsMover()
    {
        NewGameTests.BootToLevel(0, 1);
        FlyTheShipOutOfTheWay();
        Assert.True(Host.RunUntil(() => Wave("W_Rail") != null, 300));
        GameObject ship = Wave("W_Rail").view.shipViews[0].shipGameObject;
        // At the rail node the ship gets a CPUMover_Rail and its CPUMover_Linear is disabled.
        Assert.True(Host.RunUntil(() => ship.GetComponent<CPUMover_Rail>() != null, 600));
        Assert.False(ship.GetComponent<CPUMover_Linear>().enabled);
        Vector3 node = GameObject.Find("A_1").transform.position;
        Assert.True(Host.RunUntil(() => (ship.transform.position - node).magnitude < 0.5f, 300));
        // After passing A_1 the rail mover is removed, the linear mover runs again, and the ship
        // lines up with A_2_s on x within 1.
        Assert.True(Host.RunUntil(() => ship.GetComponent<CPUMover_Rail>() == null, 300));
        Assert.True(ship.GetComponent<CPUMover_Linear>().enabled);
        Assert.Equal(GameObject.Find("A_2_s").transform.position.x, ship.transform.position.x, 1f);
    }

    [Fact]
    public void AShipScriptRunsItsActions()
    {
        NewGameTests.BootToLevel(0, 1);
        // Jumps the level script straight to its Boss state.
        Level.ChangeState("Boss");
        Assert.True(Host.RunUntil(() => Wave("W_Boss") != null, 60));
        GenericViewShip boss = Wave("W_Boss").view.shipViews[0];
        Host.Run("wait 2");
        float x = boss.myTransform.position.x;
        // Over 200 steps the boss's script logs Stop, moves the boss 10 units left and turns it to
        // a y angle between 30 and 90.
        string log = Host.Run("wait 200");
        Assert.Contains("Stop", log);
        Assert.Equal(x - 10, boss.myTransform.position.x, 1f);
        Assert.InRange(boss.myTransform.eulerAngles.y, 30, 90);
    }

    [Fact]
    public void E1sLevelScriptReachesItsEndAndWins()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        FlyTheShipOutOfTheWay();
        // With GODMODE, E1's script reaches the winning outro within 3000 steps and names E2 as
        // the next level.
        string log = Host.Run("wait 3000");
        Assert.Contains("::Initialize SyderRetroLogicState_LevelOutro_Win", log);
        Assert.Equal("E2-thelongwayhome", SyderRetroLogicState_LevelOutro_Win.NEXTLEVELNAME);
    }
}
