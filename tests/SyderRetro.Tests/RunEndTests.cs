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
}
