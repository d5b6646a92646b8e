/*
 * Checks the process scheduler in ApplicationManager with a Counting process that tallies its
 * Update and Destroy calls. Pausing must skip only the processes that do not ignore the pause.
 * Stopping a process from inside a tick must skip it and destroy each process once. Parallel test
 * runs are turned off for the whole assembly because ApplicationManager and the game's current
 * instances are static and shared.
 */
using ApplicationManager = telvaTro.Core.ApplicationManager;
using System.Collections.Generic;
using telvaTro.Processes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProcessTests
{
    class Counting : Process
    {
        public int updates, destroys;
        public System.Action onUpdate;
        public Counting(bool ignore) { _ignorePause = ignore; }
        public override void Update() { updates++; if (onUpdate != null) onUpdate(); }
        public override void Destroy() { destroys++; }
    }

    [Fact]
    public void PauseStopsOnlyProcessesThatDoNotIgnoreIt()
    {
        ApplicationManager.Initialize();
        Counting plain = new Counting(false), splash = new Counting(true);
        ApplicationManager.Run(plain);
        ApplicationManager.Run(splash);
        // Running plain a second time gives it no extra update: over the two ticks it ends with
        // one update, from the unpaused tick only.
        ApplicationManager.Run(plain);
        ApplicationManager.PAUSE_PROCESSES = true;
        ApplicationManager.Update();
        ApplicationManager.PAUSE_PROCESSES = false;
        ApplicationManager.Update();
        Assert.Equal(1, plain.updates);
        Assert.Equal(2, splash.updates);
    }

    [Fact]
    public void StopInsideTheTickSkipsTheStoppedAndDestroysOnce()
    {
        ApplicationManager.Initialize();
        Counting first = new Counting(false), second = new Counting(false);
        // first stops second before second's turn in the same tick and stops itself twice; the
        // second Stop of first and the later Stop(null) must not destroy anything again.
        first.onUpdate = () => { ApplicationManager.Stop(second); ApplicationManager.Stop(first); ApplicationManager.Stop(first); };
        second.onUpdate = () => { };
        ApplicationManager.Run(first);
        ApplicationManager.Run(second);
        ApplicationManager.Update();
        ApplicationManager.Update();
        ApplicationManager.Stop(null);
        Assert.Equal(1, first.updates);
        Assert.Equal(0, second.updates);
        Assert.Equal(1, first.destroys);
        Assert.Equal(1, second.destroys);
    }
}
