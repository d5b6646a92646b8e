/*
 * Boots the game through Host scripts that step frames, then checks two things: both the logic and
 * view state managers reach the main menu, and the GlobalAchievements logic loaded from its file
 * moves from Menu to InLevel and counts LevelsStarted on each LOADED event written through the
 * IEventManager service.
 */
using SyderRetro;
using telvaTro.Events;
using Xunit;
using ApplicationManager = telvaTro.Core.ApplicationManager;

public class BootTests
{
    [Fact]
    public void TesterBootsToTheMainMenuState()
    {
        string log = Host.Boot("wait 30");
        Assert.Contains("::Initialize SyderRetroLogicState_PreLoader", log);
        Assert.Contains("::Initialize SyderRetroLogicState_MainMenu", log);
        Assert.IsType<SyderRetroLogicState_MainMenu>(SyderRetroGame.current.logic.StateManager.Current);
        Assert.IsType<SyderRetroViewState_MainMenu>(SyderRetroGame.current.view.StateManager.Current);
        Assert.Contains("Music: Finally On Earth FINAL 4", log);
        Assert.Contains("View", Playtomic.Log.Recorded);
    }

    [Fact]
    public void GlobalAchievementsChangeStateOnALevelLoaded()
    {
        Host.Boot("wait 2");
        AchievementLogic achievements = AchievementLogic.CreateFromFile("GlobalAchievements");
        Host.Run("wait 2");
        Assert.Equal("Menu", achievements.CurrentStateID);
        IEventManager events = ApplicationManager.Services.Get<IEventManager>();
        // The sender is a bare object, so the achievement logic must react to the event name
        // alone; the second LOADED below raises the count from 1 to 2.
        events.WriteEvent(new object(), "LOADED");
        Host.Run("wait 2");
        Assert.Equal("InLevel", achievements.CurrentStateID);
        Assert.Equal(1f, achievements.attributes.GetFloat("LevelsStarted", 0));
        events.WriteEvent(new object(), "LOADED");
        Host.Run("wait 2");
        Assert.Equal(2f, achievements.attributes.GetFloat("LevelsStarted", 0));
    }
}
