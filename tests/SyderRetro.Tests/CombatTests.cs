/*
 * Each test boots a level, drives the player with Host input scripts ("hold", "press", "axis",
 * "wait"), then reads the ship's attributes, the live bullets in BulletFactory and the logic state
 * to check combat rules. Ship, Stat and Logic look up the current singletons on every call, so
 * they follow each new boot. Tests that change OptionsManager.difficulty put it back to 1 in
 * finally, so a failed assertion cannot leave later tests on another difficulty.
 */
using System.Linq;
using SyderRetro;
using UnityEngine;
using Xunit;

public class CombatTests
{
    /// <summary>
    /// Read anew on every use, so it always points at the ship of the latest boot rather than one
    /// captured earlier.
    /// </summary>
    internal static GenericLogicShip Ship { get { return PlayerViewShip.current.logic; } }

    /// <summary>
    /// Returns the attribute object itself, so tests can both read floatValue and assign it to set
    /// up a case.
    /// </summary>
    internal static AttributeLogic Stat(string name) { return Ship.attributes.GetAttribute(name); }

    /// <summary>
    /// Typed as object because tests only compare it against logic state classes with is or IsType.
    /// </summary>
    static object Logic { get { return SyderRetroGame.current.logic.StateManager.Current; } }

    /// <summary>In E1 with the ship that can fire (one more OK after the start, as the shooter wants), once the
    /// first wave is in.</summary>
    internal static WaveLogic PlayE1UntilTheLineComes(int shipRow = 0)
    {
        NewGameTests.BootToLevel(shipRow);
        Host.Run("press Return");
        // RunUntil polls for at most 300 frames and only reports success, so the wave is looked up
        // again to return it.
        Assert.True(Host.RunUntil(() => WaveTests.Wave("W_Line") != null, 300));
        return WaveTests.Wave("W_Line");
    }

    static void Pick(string powerUp)
    {
        // Spawns the pickup on the player's own ship object. The three frames that follow give the
        // pickup time to take effect before the caller asserts.
        LevelLogic.current.SpawnPowerUpOnGameObject(powerUp, PlayerViewShip.current.shipGameObject.name);
        Host.Run("wait 3");
    }

    static string WeaponOfTag(string tag)
    {
        WeaponLogic_Base weapon = Ship.HasWeaponWithTag(tag);
        // Null when no weapon has the tag, which lets the carry-over test compare directly with
        // null.
        return weapon == null ? null : weapon.def.name;
    }

    [Fact]
    public void ThePlayersBulletsHitAnEnemyThatLosesHealthDiesAndScores()
    {
        WaveLogic wave = PlayE1UntilTheLineComes();
        GenericLogicShip first = wave.shipLogics[0];
        Assert.Contains("Torpedo", Host.Run("hold Space 3", "objects Torpedo"));
        Assert.True(Host.RunUntil(() => first.health < 20, 240));
        Assert.True(Stat("PlayerBulletsFired").floatValue > 0);
        Host.Run("hold Space 120");
        // Dead ships leave wave.shipLogics, so the ship's absence from the list shows the kill.
        Assert.DoesNotContain(first, wave.shipLogics);
        Assert.True(SyderRetroStats.Self.GetLevelStat("Points").floatValue >= 100 + 2 * 10);
        Assert.True(SyderRetroStats.Self.GetLevelStat("PlayerKills").floatValue >= 1);
    }

    [Fact]
    public void ContactHurtsThePlayerByTheDifficultyAndAtZeroTheLevelIsLost()
    {
        try
        {
            PlayE1UntilTheLineComes();
            OptionsManager.difficulty = 2;
            Assert.True(Host.RunUntil(() => Ship.health < 100, 600));
            // At difficulty 2 contact damage of 20 is scaled by 1.5 to 30, so health goes from 100
            // to exactly 70.
            Assert.Equal(100 - 20 * 1.5f, Ship.health);
            // With 5 health, the next contact takes the ship to zero or below, and 400 frames
            // leave time for the lose outro to start.
            Ship.health = 5;
            string log = Host.Run("wait 400");
            Assert.Contains("::Initialize SyderRetroLogicState_LevelOutro_Lose", log);
        }
        finally { OptionsManager.difficulty = 1; }
    }

    [Fact]
    public void PowerUpsHealShieldArmAndRampThePlayer()
    {
        NewGameTests.BootToLevel(0);
        Host.Run("axis Vertical 1 120");
        Ship.health = 90;
        Pick("Health");
        // The Health pickup on 90 health is clamped at the maximum of 100.
        Assert.Equal(100, Ship.health);
        Assert.Contains("Hull repaired", Host.Run("wait 30", "screen"));

        Pick("Shield");
        Assert.True(PlayerViewShip.current.HasShields());
        Assert.Equal(100, Stat("DamageReduction").floatValue);
        AttributeModifierGroupDef enemyBullet = SyderRetroDef.Self.GetBulletDef("EnemyBullet").GetAttributeModifiersGroupByID("CollisionEnter_Opponent");
        // Applies the modifiers that EnemyBullet lists for CollisionEnter_Opponent straight to the
        // ship; with DamageReduction at 100, health must stay at 100.
        foreach (AttributeModifierDef def in enemyBullet.attributeModifierList) new AttributeModifier_Base(def).AddToShip(Ship);
        Host.Run("wait 3");
        Assert.Equal(100, Ship.health);
        Host.Run("wait 500");
        // After 500 frames the shield has run out and DamageReduction is back to 0.
        Assert.False(PlayerViewShip.current.HasShields());
        Assert.Equal(0, Stat("DamageReduction").floatValue);

        Pick("Seeker");
        Assert.Equal("SeekerPod", WeaponOfTag("pod"));
        Assert.Equal("PlayerGun", WeaponOfTag("main"));
        // Ramps count apart: one past its own last level grants that level again, whatever another ramp reached.
        PowerUpRampDef heal = new PowerUpRampDef { RampID = "heal", levels = new[] { new PowerUpLevelDef { ID = 1, PowerUpDefName = "Health" } } };
        Ship.powerUpRamp.AddRamp(heal);
        Pick("GunRamp");
        // Each GunRamp pickup moves the main gun up one level: PlayerGun, then PlayerGun2, then
        // PlayerGun3.
        Assert.Equal("PlayerGun2", WeaponOfTag("main"));
        Pick("GunRamp");
        Assert.Equal("PlayerGun3", WeaponOfTag("main"));
        Ship.health = 50;
        Ship.powerUpRamp.AddRamp(heal);
        Host.Run("wait 3");
        // Health rising from 50 shows that the heal ramp's level 1 was granted again even though
        // GunRamp stands at level 3.
        Assert.True(Ship.health > 50);

        // A rolled-back add that the maximum clamps gives back only what it added.
        Ship.health = 90;
        // Traced: 90 + 50 = 140 is clamped to 100, so only 10 was added; the rollback after 0.5
        // removes those 10 and gives 90, not 40.
        new AttributeModifier_Base(new AttributeModifierDef { attributeToChange = "Health", operationString = "add", valueString = "50", effectString = "OneShot", durationString = "0.5", endString = "rollback" }).AddToShip(Ship);
        Host.Run("wait 3");
        Assert.Equal(100, Ship.health);
        Host.Run("wait 40");
        Assert.Equal(90, Ship.health);
    }

    [Fact]
    public void APooledBulletStartsEachShotAsOnItsFirst()
    {
        NewGameTests.BootToLevel(0);
        // God mode keeps the player alive for the 600 frames of sampling.
        SyderRetroGame.GODMODE = true;
        Host.Run("axis Vertical 1 120");
        Pick("GunRamp");
        Pick("Seeker");
        LevelLogic.current.SpawnWave("W_Circle");
        // Per bullet: how many shots it has started, and where and when the last one was first seen.
        var shots = new System.Collections.Generic.Dictionary<Bullet, (int count, Vector3 at, int frame)>();
        // Per bullet type, the state seen five frames into its first shot; reused collects the
        // types seen again on a later shot of the same pooled object.
        var first = new System.Collections.Generic.Dictionary<System.Type, Vector3>();
        var reused = new System.Collections.Generic.HashSet<System.Type>();
        Bullet[] before = new Bullet[0];
        for (int frame = 0; frame < 600; frame++)
        {
            Host.Run("hold Space 1");
            // GetType() == typeof(Bullet_Seeker) excludes subclasses of Bullet_Seeker, while the
            // two `is` checks also admit their subclasses.
            Bullet[] now = BulletFactory.Self._activeBullets.OfType<Bullet>().Where(b => b is Bullet_Torpedo2 || b is Bullet_SpikeDeath || b.GetType() == typeof(Bullet_Seeker)).ToArray();
            // A bullet active now but not last frame starts a shot. A pooled object that returns
            // counts as a new shot of the same key, so count climbs on each reuse.
            foreach (Bullet b in now.Except(before))
                shots[b] = (shots.TryGetValue(b, out var shot) ? shot.count + 1 : 1, b.bulletGameObject.transform.position, frame);
            // Every bullet in now was entered into shots on or before this frame, so the lookup
            // cannot miss; frame - 5 picks the bullets exactly five frames into their current
            // shot.
            foreach (Bullet b in now.Where(b => shots[b].frame == frame - 5))
            {
                // Five frames in: a seeker still flies its shooter's heading, the others have only just sped up.
                Transform t = b.bulletGameObject.transform;
                Vector3 moved = t.position - shots[b].at;
                // For non-seekers the state is 1 if the bullet moved less than 1 unit in the x-z
                // plane and 0 otherwise, so a reused bullet that started at speed would give 0
                // where its first shot gave 1.
                Vector3 state = b is Bullet_Seeker ? t.forward : new Vector3(new Vector2(moved.x, moved.z).magnitude < 1 ? 1 : 0, 0, 0);
                if (shots[b].count == 1) first[b.GetType()] = state;
                else
                {
                    reused.Add(b.GetType());
                    Assert.Equal(first[b.GetType()], state);
                }
            }
            before = now;
        }
        // 3 means each of the three filtered kinds was seen on a reused shot at least once.
        Assert.Equal(3, reused.Count);
    }

    [Fact]
    public void AnAimedGunFiresAtTheNearerOfThePlayerAndTheFriendlies()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        LevelLogic.current.SpawnWave("W_Fixed");
        LevelLogic.current.SpawnWave("W_Grid");
        Host.Run("axis Vertical 1 120");
        Bullet[] before = new Bullet[0];
        int atFriends = 0;
        for (int frame = 0; frame < 600; frame++)
        {
            Host.Run("wait 1");
            // Owner and ownerShip are null-checked because not every active bullet has them.
            Bullet[] now = BulletFactory.Self._activeBullets.OfType<Bullet>().Where(b => b.owner != null && b.owner.ownerShip != null && b.owner.ownerShip.logic.shipDef.ID == "AmgarrStinger").ToArray();
            foreach (Bullet b in now.Except(before))
            {
                Vector3 from = b.owner.ownerShip.myTransform.position;
                // The nearest candidate is chosen among the friendlies and the player, measured
                // from the shooter when the bullet is first seen.
                Transform nearest = WaveTests.Ships().Where(s => s is FriendlyViewShip).Select(s => s.myTransform).Append(PlayerViewShip.current.myTransform).OrderBy(t => (t.position - from).magnitude).First();
                // Both vectors have unit length, so 0.05 is a small angle tolerance between the
                // bullet's heading and the direction to that target.
                Assert.True(Vector3.Distance((nearest.position - from).normalized, b.bulletGameObject.transform.forward) < 0.05f);
                if (nearest != PlayerViewShip.current.myTransform) atFriends++;
            }
            before = now;
        }
        // At least one shot aimed at a friendly shows that friendlies are targets too, not only
        // the player.
        Assert.True(atFriends > 0);
    }

    [Fact]
    public void HitsChargeABombThatSpecialFiresAtTheEnemies()
    {
        WaveLogic wave = PlayE1UntilTheLineComes();
        Stat("BombCharge").floatValue = 99;
        Host.Run("press Space");
        Assert.True(Host.RunUntil(() => Stat("BombNumber").floatValue == 1, 120));
        // Gaining the bomb resets BombCharge to 0.
        Assert.Equal(0, Stat("BombCharge").floatValue);
        float before = wave.shipLogics.Sum(s => s.health);
        int ships = wave.shipLogics.Count;
        Host.Run("press X", "wait 2");
        Assert.Equal("DartBomb", WeaponOfTag("bomb"));
        Assert.Equal(0, Stat("BombNumber").floatValue);
        Assert.True(PlayerViewShip.current.HasShields());
        Host.Run("wait 120");
        // Either check passes, because a killed ship leaves the list and also takes its health out
        // of the sum.
        Assert.True(wave.shipLogics.Count < ships || wave.shipLogics.Sum(s => s.health) < before);
    }

    [Fact]
    public void EnoughPointsGiveALife()
    {
        PlayE1UntilTheLineComes();
        float lives = Stat("LifeNumber").floatValue;
        // The charge is set 5 below the difficulty's trigger, so a few scoring hits should cross
        // it.
        Stat("LifeUpCharge").floatValue = SyderRetroOptions.currentDifficulty.LifeUpPointsNumberTrigger - 5;
        Host.Run("hold Space 10");
        Assert.True(Host.RunUntil(() => Stat("LifeNumber").floatValue == lives + 1, 120));
        Assert.True(Stat("LifeUpCharge").floatValue < 100);
    }

    [Fact]
    public void APiercingBulletPassesItsHitsThenGoes()
    {
        Transform last = PlayE1UntilTheLineComes(1).view.shipViews[3].myTransform;
        // Waits until the fourth ship of the line is right of x = 0 and on the left three quarters
        // of the screen before firing.
        Assert.True(Host.RunUntil(() => last.position.x > 0 && Camera.main.WorldToScreenPoint(last.position).x < Screen.width * 0.75f, 300));
        Host.Run("press Space", "wait 60");
        // Two shots, each through two ships and released on the third.
        Assert.Equal(6, Stat("PlayerBulletsHits").floatValue);
    }

    static AttributeModifierDef Modifier(string attribute, string operation, string value, string duration,
        string filters = null, string end = "", string tag = null, float frequency = 0)
    {
        // A frequency above 0 leaves the effect empty so the modifier repeats; otherwise it is
        // OneShot.
        return new AttributeModifierDef { attributeToChange = attribute, operationString = operation, valueString = value,
            effectString = frequency > 0 ? "" : "OneShot", durationString = duration, filtersString = filters, endString = end,
            exclusiveTag = tag, frequency = frequency };
    }

    static void Apply(AttributeModifierDef def) { new AttributeModifier_Base(def).AddToShip(Ship); }

    [Fact]
    public void ModifiersFilterClampRollBackRepeatAndExcludeByTag()
    {
        try
        {
            NewGameTests.BootToLevel(0);
            Host.Run("axis Vertical 1 120");
            OptionsManager.difficulty = 2;
            Stat("DamageReduction").floatValue = 25;
            Apply(Modifier("Health", "sub", "20", "0", "DamageReductionFilter"));
            Host.Run("wait 2");
            // Traced: a DamageReduction of 25 cuts 20 to 15, and difficulty 2 multiplies that by
            // 1.5 to 22.5, so health is 77.5.
            Assert.Equal(100 - 15 * 1.5f, Ship.health);

            Apply(Modifier("Health", "add", "50", "0"));
            Host.Run("wait 2");
            Assert.Equal(100, Ship.health);

            Apply(Modifier("DamageReduction", "set", "100", "0.5", end: "rollback"));
            Host.Run("wait 2");
            Assert.Equal(100, Stat("DamageReduction").floatValue);
            Host.Run("wait 40");
            // The rollback restores the earlier 25, not 0.
            Assert.Equal(25, Stat("DamageReduction").floatValue);

            Apply(Modifier("Speed", "sub", "1", "0.55", tag: "slow", frequency: 0.1f));
            Apply(Modifier("Speed", "sub", "1", "0.55", tag: "slow", frequency: 0.1f));
            float speed = Ship.speed;
            Host.Run("wait 60");
            // Traced: one modifier subtracting 1 every 0.1 for 0.55 gives 5 ticks; the second
            // modifier with the same "slow" tag is excluded, or the drop would be about 10; the
            // tolerance is 1.
            Assert.Equal(speed - 5, Ship.speed, 1f);
        }
        finally { OptionsManager.difficulty = 1; }
    }

    [Fact]
    public void AWeaponPickedInE1IsCarriedToE2ButNotOnHard()
    {
        foreach (int difficulty in new[] { 1, 2 })
        {
            try
            {
                NewGameTests.BootToLevel(0);
                // Set after the boot, so the new game runs on this difficulty.
                OptionsManager.difficulty = difficulty;
                Host.Run("axis Vertical 1 120");
                Pick("Seeker");
                Assert.Equal("SeekerPod", WeaponOfTag("pod"));
                SyderRetroGame.GODMODE = true;
                Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Win, 3600));
                // Timed Return presses walk through the win outro screens into the next level.
                Host.Run("wait 200", "press Return", "wait 70", "press Return", "press Return", "wait 30", "press Return", "wait 150");
                Assert.IsType<SyderRetroLogicState_Game>(Logic);
                Assert.Equal("E2-thelongwayhome", SyderRetroLogicState_Game.LEVELNAME);
                // Difficulty 1 keeps the pod weapon into E2; difficulty 2 loses it.
                Assert.Equal(difficulty == 1 ? "SeekerPod" : null, WeaponOfTag("pod"));
            }
            finally { OptionsManager.difficulty = 1; }
        }
    }

    [Fact]
    public void TheGodRayPickupBringsTheBombItsWeaponSpendsAndDoesNotHitItsOwnShip()
    {
        NewGameTests.BootToLevel(0, 1);
        Host.Run("axis Vertical 1 60", "press LeftShift", "wait 30");
        Ship.health = 60;
        Pick("GodRay");
        Assert.Equal("GodRayBomb", WeaponOfTag("bomb"));
        for (int frame = 0; frame < 60; frame++)
        {
            // Checked on every frame: the bomb is spent at once and never shows in BombNumber.
            Assert.Equal(0, Stat("BombNumber").floatValue);
            Host.Run("wait 1");
        }
        // Unchanged health shows the ray did not hit its own ship.
        Assert.Equal(60, Ship.health);
        Assert.IsType<SyderRetroLogicState_Game>(SyderRetroGame.current.logic.StateManager.Current);
    }

    [Fact]
    public void APlainFriendlyInAWaveFliesAndShootsOnThePlayersSide()
    {
        NewGameTests.BootToLevel(0, 1);
        SyderRetroGame.GODMODE = true;
        Assert.True(Host.RunUntil(() => WaveTests.Wave("W_Random") != null, 900));
        Host.Run("wait 2");
        // First throws if the wave has no ship with the Friendly def.
        GenericViewShip friendly = WaveTests.Wave("W_Random").view.shipViews.First(v => v.logic.Def.ID == "Friendly");
        Assert.IsType<FriendlyLogicShip>(friendly.logic);
        Assert.IsType<FriendlyViewShip>(friendly);
        Assert.NotNull(friendly.shipGameObject.GetComponent<CPUShooterFriendly>());
        // A bullet owned by the friendly with collisionTag "Player" shows it shoots on the
        // player's side.
        Assert.True(Host.RunUntil(() => BulletFactory.Self._activeBullets.OfType<Bullet>().Any(b => b.owner != null && b.owner.ownerShip == friendly && b.collisionTag == "Player"), 300));
    }
}
