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
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Lose, 300));
    }

    /// <summary>Loses all three lives in E1 and goes from the game over to the score screen.</summary>
    static void LoseTheRun()
    {
        NewGameTests.BootToLevel(0);
        Die();
        Host.Run("wait 90", "press Return", "wait 150");
        Assert.IsType<SyderRetroLogicState_Game>(Logic);
        Assert.Equal(2, CombatTests.Stat("LifeNumber").floatValue);
        Die();
        Host.Run("wait 90", "press Return", "wait 150");
        Die();
        Host.Run("wait 90", "press Return", "wait 10");
        Assert.IsType<SyderRetroLogicState_GameOver>(Logic);
        Host.Run("wait 200");
        Assert.IsType<SyderRetroLogicState_SendScore>(Logic);
    }

    [Fact]
    public void WinningE1ShowsTheScoreAndBadgesThenE2WhichIsUnlockedAfterARestart()
    {
        NewGameTests.BootToLevel(0);
        SyderRetroGame.GODMODE = true;
        Host.Run("axis Vertical 1 120");
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Win, 3600));
        SyderRetroViewState_LevelOutro outro = SyderRetroViewState_LevelOutro.current;
        Host.Run("wait 60");
        Assert.Contains("Mission accomplished", Host.Screen());
        float points = SyderRetroStats.Self.GetMatchStat("Points").floatValue;
        Assert.True(Host.RunUntil(() => outro.blueBarScore.text == string.Format("{0:00000000}", points), 900));
        Host.Run("press Return", "wait 3");
        Assert.IsType<SyderRetroLogicState_LevelIntro>(Logic);
        Assert.Equal("E2-thelongwayhome", SyderRetroLogicState_Game.LEVELNAME);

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
        Assert.Equal((1000 + 250) * 1.25f * 1.1f * 1.5f, SyderRetroStats.Self.GetLevelStat("Points").floatValue, 2);
        Assert.Equal(new[] { "Badge_Killer_L1", "Badge_DodgyDancer", "Badge_ArcadeMaster", "Badge_Difficulty_2" },
            SyderRetroStats.Self.GetBadgeIcons().Select(i => i.logic.GetType().Name).ToArray());
    }

    [Fact]
    public void LosingAllLivesEndsInGameOverAndTheSentScoreIsListedAgainAfterARestart()
    {
        LoseTheRun();
        Host.Run("type ", "press Return", "wait 30");
        Assert.IsType<SyderRetroLogicState_SendScore>(Logic);
        Host.Run("type ACE", "press Return", "wait 90", "press Return", "wait 200");
        Assert.IsType<SyderRetroLogicState_LeaderBoard>(Logic);
        Assert.Contains("ACE", Host.Screen());

        Host.Restart("wait 30", "press DownArrow", "press DownArrow", "press DownArrow", "press Return", "wait 200");
        Assert.IsType<SyderRetroLogicState_LeaderBoard>(Logic);
        Assert.Contains("ACE", Host.Screen());
        Assert.Contains("everyoneHasToDie", Host.Screen());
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
        Host.Run("axis Vertical 1 120");
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_LevelOutro_Win, 3600));
        Host.Run("wait 150", "press Return", "wait 600");
        Assert.IsType<SyderRetroLogicState_EndGame>(Logic);
        Assert.Contains(SyderRetroViewState_EndGame.CreditLines()[0], Host.Screen());
        Assert.True(Host.RunUntil(() => Logic is SyderRetroLogicState_SendScore, 6000));
        Assert.Contains("CustomMetric EndGame GameStates", Playtomic.Log.Recorded);
    }

    [Fact]
    public void TheRunsStatsAreSavedAtItsEndAndLoadedAtTheNextStart()
    {
        LoseTheRun();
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
        string log = Host.Run("axis Horizontal 1 500");
        Assert.Contains("Achievement unlocked: Explorer", log);
        Assert.Contains("Explorer", PlayerPrefs.GetString("Achievements"));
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
        SyderRetroDef.Self.Config.Options.TextLanguageID.valueString = "it_IT";
        UnityEngine.Hosting.Player.Reset();
        Program.CreateScene();
        Host.Run("wait 30");
        Assert.Contains(Localization.Self.Get("Menu_NewGame"), Host.Screen());
        Assert.DoesNotContain("New Game", Host.Screen());
    }
}
