/*
 * Plays runs through to their end and checks what follows. A win shows the outro with its score
 * and badges, three lost lives lead to game over and score sending, and the last level leads to
 * the credits. Stats, achievements, sent scores and unlocked levels stay in PlayerPrefs across a
 * Host restart. Runs start through NewGameTests.BootToLevel, and a life is lost by setting the
 * player ship's health to zero. Screen positions come from Host.Screen lines, where two numbers
 * come before the text. GODMODE is set wherever the ship must live through long stretches of a
 * level.
 */
using System;
using System.IO;
using System.Linq;
using SyderRetro;
using UnityEngine;
using Xunit;

public class RunEndTests
{
    static object Logic { get { return SyderRetroGame.current.logic.StateManager.Current; } }

    static void Die()
    {
        CombatTests.Ship.health = 0;
        // Zero health must bring the losing outro within 300 steps; the wait and Return then leave
        // it.
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Lose, 300));
        Host.Run("wait 90", "press Return");
    }

    /// <summary>Loses all three lives in E1, each after earning 100 points, and goes from the game over to the
    /// score screen.</summary>
    static void LoseTheRun()
    {
        NewGameTests.BootToLevel(0);
        // life counts the lives left from 3 down to 1, so the last pass ends the run.
        for (int life = 3; life > 0; life--)
        {
            // Each try starts with no points of its own.
            Assert.Equal(0, SyderRetroStats.Self.GetLevelStat("Points").floatValue);
            // Each try earns 100 points on top of the zero checked above, so every loss leaves
            // points for the run's end to report.
            SyderRetroStats.Self.GetLevelStat("Points").floatValue = 100;
            Die();
            Host.Run("wait 10");
            // After the first and second losses the level starts again, which needs the longer
            // wait; after the third loss the run goes straight to game over.
            if (life == 3)
            {
                Host.Run("wait 140");
                Assert.IsType<SyderRetroLogicState_Game>(Logic);
                Assert.Equal(2, CombatTests.Stat("LifeNumber").floatValue);
            }
            else if (life == 2)
            {
                Host.Run("wait 140");
            }
        }
        Assert.IsType<SyderRetroLogicState_GameOver>(Logic);
        // Game over moves on to the score-sending screen by itself after this wait.
        Host.Run("wait 200");
        Assert.IsType<SyderRetroLogicState_SendScore>(Logic);
    }

    /// <summary>Where a text is on screen.</summary>
    static float[] At(string text)
    {
        // A matching line holds two numbers, then two spaces and the text, and the first such line
        // wins. For example, "512 384  Total" gives [512, 384].
        string line = Host.Screen().Split('\n').FirstOrDefault(l => l.EndsWith("  " + text));
        Assert.True(line != null, text + " is not on screen");
        return line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Take(2).Select(float.Parse).ToArray();
    }

    internal static void OnScreen(string text)
    {
        float[] at = At(text);
        // InRange is inclusive, so a text on the very edge still counts as on screen.
        Assert.InRange(at[0], 0, Screen.width);
        Assert.InRange(at[1], 0, Screen.height);
    }

    [Fact]
    public void WinningE1ShowsTheScoreAndBadgesThenE2WhichIsUnlockedAfterARestart()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        // Flies up out of the waves' way so that, with GODMODE, the level plays out to its win.
        Host.Run("axis Vertical 1 120");
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Win, 3600));
        SyderRetroViewState_LevelOutro outro = SyderRetroViewState_LevelOutro.current;
        float levelPoints = ((SyderRetroLogicState_LevelOutro)Logic).lastLevelPoints;
        Host.Run("wait 60");
        OnScreen("Mission accomplished");
        OnScreen("Level");
        OnScreen("X1.0");
        // Level points print as eight digits with leading zeros, for example 1234 as 00001234, and
        // must sit to the right of the Level label.
        Assert.True(At(string.Format("{0:00000000}", levelPoints))[0] > At("Level")[0]);
        // Each badge lands with its "+N" or "xM" under it, in a row on the screen, and shows its name.
        foreach (BadgeIcon badge in SyderRetroStats.Self.GetBadgeIcons())
        {
            // A badge that adds nothing to the score shows "xM" for its multiplier, otherwise
            // "+N"; each badge is awaited in the order GetBadgeIcons lists them.
            Assert.True(Host.RunUntil(() => Host.Screen().Contains(badge.valueToAddToLevelScore == 0 ? "  x" + badge.valueToAddToMulValue : "  +" + badge.valueToAddToLevelScore), 300));
            // The name shown is the localized text for the badge logic's type name, never a raw
            // Badge_ key.
            Assert.Contains("  " + Localization.Self.Get(badge.logic.GetType().Name), Host.Screen());
            Assert.DoesNotContain("Badge_", Host.Screen());
        }
        foreach (string line in Host.Screen().Split('\n').Where(l => l.Contains("  +") || l.Contains("  x")))
            OnScreen(line.Substring(13));
        float points = SyderRetroStats.Self.GetMatchStat("Points").floatValue;
        // The blue bar counts up to the match total; it has finished once it shows the exact
        // eight-digit value.
        Assert.True(Host.RunUntil(() => outro.blueBarScore.text == string.Format("{0:00000000}", points), 900));
        OnScreen("Total");
        OnScreen(string.Format("{0:00000000}", points));
        // Return after a won E1 leads to E2's intro with the level points reset.
        Host.Run("press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelIntro>(Logic);
        Assert.Equal("E2-thelongwayhome", SyderRetroLogicState_Game.LEVELNAME);
        Assert.Equal(0, SyderRetroStats.Self.GetLevelStat("Points").floatValue);

        // After the restart E2 is still unlocked, so its info shows Play.
        Host.Restart("wait 30", "press Return", "press Return", "wait 3", "press DownArrow", "press Return", "wait 2");
        Assert.Contains("Play", Host.Screen());
    }

    [Fact]
    public void BadgesAddToTheLevelPointsThenMultiplyTheSum()
    {
        NewGameTests.BootToLevel(0);
        OptionsManager.difficulty = 2;
        SyderRetroStats.Self.GetLevelStat("Points").floatValue = 1000;
        SyderRetroStats.Self.GetLevelStat("PlayerKills").floatValue = 150;
        SyderRetroStats.Self.GetLevelStat("RetroStyle").floatValue = 1;
        SyderRetroBadgeLogic.WIN = true;
        SyderRetroStats.Self.ProcessBadges();
        // Worked example: the kills add 250 before any multiplier, so 1000 becomes 1250, and the
        // multipliers 1.25, 1.1 and 1.5 then give 1250 × 2.0625 = 2578.125, compared to two
        // decimals.
        Assert.Equal((1000 + 250) * 1.25f * 1.1f * 1.5f, SyderRetroStats.Self.GetLevelStat("Points").floatValue, 2);
        Assert.Equal(new[] { "Badge_Killer_L1", "Badge_DodgyDancer", "Badge_ArcadeMaster", "Badge_Difficulty_2" },
            SyderRetroStats.Self.GetBadgeIcons().Select(i => i.logic.GetType().Name).ToArray());
    }

    [Fact]
    public void LosingAllLivesEndsInGameOverAndTheSentScoreIsListedAgainAfterARestart()
    {
        LoseTheRun();
        // Each loss and the game over write these metric lines to Host.Output.
        foreach (string metric in new[] { "LevelAverageMetric Time E1-everyonehastodie", "LevelCounterMetric PlayerDefeat E1-everyonehastodie", "LevelCounterMetric GameOver E1-everyonehastodie" })
            Assert.Contains("Playtomic: " + metric, Host.Output.ToString());
        // An empty name with Return stays on the score screen.
        Host.Run("type ", "press Return", "wait 30");
        Assert.IsType<SyderRetroLogicState_SendScore>(Logic);
        // No on the modal sends nothing and leaves no modal: the name field under it does not take that Return.
        Host.Run("type ACE", "press Return", "wait 90", "press RightArrow", "press Return", "wait 90");
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
        Assert.DoesNotContain("Send your score?", Host.Screen());
        // Three DownArrows and Return open the leaderboard from the main menu, where the declined
        // score must not be listed.
        Host.Run("press DownArrow", "press DownArrow", "press DownArrow", "press Return", "wait 200");
        Assert.DoesNotContain("ACE", Host.Screen());

        LoseTheRun();
        float earned = SyderRetroStats.Self.GetMatchStat("Points").floatValue;
        // Return on the modal's default choice sends the score, and the leaderboard then lists the
        // name with the run's points in eight digits.
        Host.Run("type ACE", "press Return", "wait 90", "press Return", "wait 200");
        Assert.IsType<SyderRetroLogicState_LeaderBoard>(Logic);
        Assert.Contains("ACE", Host.Screen());
        Assert.Contains(string.Format("{0:00000000}", earned), Host.Screen());
        Assert.DoesNotContain("Send your score?", Host.Screen());

        Host.Restart("wait 30", "press DownArrow", "press DownArrow", "press DownArrow", "press Return", "wait 200");
        Assert.IsType<SyderRetroLogicState_LeaderBoard>(Logic);
        Assert.Contains("ACE", Host.Screen());
        Assert.Contains("everyoneHasToDie", Host.Screen());
        // Right and left page between the per-level boards and the global one.
        Host.Run("press RightArrow", "wait 200");
        Assert.Contains("theLongWayHome", Host.Screen());
        Host.Run("press LeftArrow", "wait 200", "press LeftArrow", "wait 200");
        Assert.Contains("globalLeaderBoard", Host.Screen());
        Host.Run("press Escape", "wait 3");
        Assert.IsType<SyderRetroLogicState_MainMenu>(Logic);
    }

    [Fact]
    public void WinningE2RollsTheCreditsThenAsksForTheScore()
    {
        NewGameTests.BootToLevel(0, 1);
        SyderRetroGame.GODMODE = true;
        // The boss and its turrets stay until shot down: fire while sweeping up and down.
        for (int i = 0; i < 48 && !(Logic is SyderRetroLogicState_LevelOutro_Win); i++)
            Host.Run("axis Vertical " + (i % 24 < 6 || i % 24 >= 18 ? 1 : -1) + " 5", "hold Space 90");
        Assert.IsType<SyderRetroLogicState_LevelOutro_Win>(Logic);
        // Return after E2's win outro leads to the credits, not to another level.
        Host.Run("wait 150", "press Return", "wait 600");
        Assert.IsType<SyderRetroLogicState_EndGame>(Logic);
        Assert.Contains(SyderRetroViewState_EndGame.CreditLines()[0], Host.Screen());
        // The credits may roll for up to 6000 steps before the score screen.
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_SendScore, 6000));
        Assert.Contains("CustomMetric EndGame GameStates", Playtomic.Log.Recorded);
    }

    [Fact]
    public void E2sBossNotBeatenInTimeDestroysTheShipAndLosesALife()
    {
        NewGameTests.BootToLevel(0, 1);
        SyderRetroGame.GODMODE = true;
        // After this long wait the level is still in play with the boss present; its time then
        // runs out and ends the try even with GODMODE set.
        Host.Run("wait 8340");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        Assert.Contains("Boss01Enemy", Host.Run("objects Boss01Enemy"));
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Lose, 240));
        Assert.DoesNotContain("engine", Host.Run("objects engine"));
        Host.Run("wait 150", "press Return", "wait 10");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        // The try is lost but the run goes on, back in play with two lives.
        Assert.Equal(2, CombatTests.Stat("LifeNumber").floatValue);
    }

    [Fact]
    public void TheRunsStatsAreSavedAtItsEndAndLoadedAtTheNextStart()
    {
        LoseTheRun();
        // The run's end writes the global stats into the GlobalAttributes pref, PlayerBulletsFired
        // among them, and the next boot loads the same value.
        float fired = SyderRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue;
        Assert.Contains("PlayerBulletsFired=", PlayerPrefs.GetString("GlobalAttributes"));
        Host.Restart("wait 30");
        Assert.Equal(fired, SyderRetroStats.Self.GetGlobalStat("PlayerBulletsFired").floatValue);
    }

    [Fact]
    public void AnAchievementReachedIsUnlockedOnceAndKept()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        // Flying right for 500 steps reaches the Explorer achievement, which the log reports.
        string log = Host.Run("axis Horizontal 1 500");
        Assert.Contains("Achievement unlocked: Explorer", log);
        Assert.Contains("Explorer", PlayerPrefs.GetString("Achievements"));
        // Unlocking it again adds nothing, so the pref still holds exactly Explorer.
        SyderRetroGame.current.logic.UnlockAchievement("Explorer");
        Assert.Equal("Explorer", PlayerPrefs.GetString("Achievements"));
    }

    [Fact]
    public void ACallToGoToOptionsShowsThePlayerCreationThenTheShipSelection()
    {
        Host.Boot("wait 30");
        ((SyderRetroLogicState_MainMenu)Logic).GoToOptions();
        Host.Run("wait 3");
        Assert.IsType<SyderRetroLogicState_PlayerCreation>(Logic);
        Assert.IsType<SyderRetroViewState_PlayerCreation>(SyderRetroGame.current.view.StateManager.Current);
        Host.Run("wait 40", "press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_ShipSelection>(Logic);
    }

    [Fact]
    public void TheConfigsLanguageIsTheOneShown()
    {
        Host.Boot("wait 30");
        Assert.Contains("New Game", Host.Screen());
        // Changes the configured text language, then resets the player and builds the scene again,
        // so the menu shows the localized label in place of the English one.
        SyderRetroDef.Self.Config.Options.TextLanguageID.valueString = "it_IT";
        UnityEngine.Hosting.Player.Reset();
        Program.CreateScene();
        Host.Run("wait 30");
        Assert.Contains(Localization.Self.Get("Menu_NewGame"), Host.Screen());
        Assert.DoesNotContain("New Game", Host.Screen());
    }
}
