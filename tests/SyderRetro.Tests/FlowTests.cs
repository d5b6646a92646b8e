/*
 * Exercises the logic state machine and the event store directly through the running game's
 * services, instead of through input. The state test relies on ChangeDelay, Back and
 * WinToStateImmediate each acting on the shared StateManager, and the event test relies on every
 * reader keeping its own set of events it has already seen.
 */
using SyderRetro;
using telvaTro.Events;
using Xunit;
using ApplicationManager = telvaTro.Core.ApplicationManager;

public class FlowTests
{
    static SyderRetroLogic Logic { get { return SyderRetroGame.current.logic; } }

    [Fact]
    public void LogicStatesChangeLaterGoBackOnceAndGetAPlainViewWithoutOne()
    {
        Host.Boot("wait 30");
        SyderRetroLogicState menu = (SyderRetroLogicState)Logic.StateManager.Current;
        // The 0.5 s delay means the first 20 frames still show the menu and the next 20 show the
        // credits.
        menu.ChangeDelay(typeof(SyderRetroLogicState_Credits), 0.5f);
        Host.Run("wait 20");
        Assert.Same(menu, Logic.StateManager.Current);
        Host.Run("wait 20");
        SyderRetroLogicState credits = (SyderRetroLogicState)Logic.StateManager.Current;
        Assert.IsType<SyderRetroLogicState_Credits>(credits);
        Assert.Same(menu, credits.GetPreviousState());

        credits.Back();
        object back = Logic.StateManager.Current;
        Assert.IsType<SyderRetroLogicState_MainMenu>(back);
        // A second Back from the credits state, which is no longer current, and a win to a state
        // name that does not exist must both leave the current state as it is.
        credits.Back();
        Logic.WinToStateImmediate("NoSuchState");
        Assert.Same(back, Logic.StateManager.Current);

        ((SyderRetroLogicState)back).Change(new SyderRetroLogicState(Logic));
        Host.Run("wait 2");
        // A plain base logic state must bring the base view state with it, which is why the type
        // is compared exactly rather than with IsType on a subclass.
        Assert.Equal(typeof(SyderRetroViewState), SyderRetroGame.current.view.StateManager.Current.GetType());
    }

    [Fact]
    public void EachLogicReadsAnEventOnceAndOnlyTheLatestOfAPrefixStays()
    {
        Host.Boot("wait 2");
        EventManager events = (EventManager)ApplicationManager.Services.Get<IEventManager>();
        System.Collections.Generic.HashSet<object> first = new System.Collections.Generic.HashSet<object>();
        System.Collections.Generic.HashSet<object> second = new System.Collections.Generic.HashSet<object>();
        // Writing with the prefix removes the same target's older events that share that prefix,
        // so the ship's _2 replaces its _1 while the camera's _1 stays.
        events.WriteEventRemovingOther("THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_1", "ENTER_IN_CHUNK_ALWAYS_");
        events.WriteEventRemovingOther("THE_CAMERA", "ENTER_IN_CHUNK_ALWAYS_1", "ENTER_IN_CHUNK_ALWAYS_");
        events.WriteEventRemovingOther("THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_2", "ENTER_IN_CHUNK_ALWAYS_");
        Assert.Null(events.FindEvent("THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_1", first));
        Assert.NotNull(events.FindEvent("THE_CAMERA", "ENTER_IN_CHUNK_ALWAYS_1", first));
        // Adding the found event to the reader's set marks it as read, so the same reader gets
        // null for it the next time it asks.
        first.Add(events.FindEvent("THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_2", first));
        Assert.Null(events.FindEvent("THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_2", first));
        // A null target matches any target, and the second reader has an empty set of its own, so
        // it still gets the event.
        Assert.NotNull(events.FindEvent(null, "ENTER_IN_CHUNK_ALWAYS_2", second));
        events.Clear();
        Assert.Null(events.FindEvent(null, "ENTER_IN_CHUNK_ALWAYS_2", second));
    }
}
