/*
 * Drives the TalriNo GUI layer directly, creating components in code and checking their layout,
 * hit testing, keyboard focus and easings through the rendered screen text. Components are named
 * "group.short", so lookups by short name and destruction by group prefix both depend on that
 * naming. The screen is 1024 by 768.
 */
using System.Collections.Generic;
using SyderRetro;
using telvaTro.Accessibiliy;
using UnityEngine;
using Xunit;
using ApplicationManager = telvaTro.Core.ApplicationManager;

public class GuiTests
{
    [Fact]
    public void ComponentsLayOutFromTheirAlignmentAndAnswerToTheirShortName()
    {
        Host.Boot("wait 2");
        TalriNoPanel panel = TalriNoPanel.create("T.panel", 10, 20, 200, 100, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Right);
        TalriNoLabel label = TalriNoLabel.create("T.label", "hello", 0, 0, panel, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
        // A label made without a size is as big as its parent; its text sits where setAlignment says, else by
        // the label's own alignment.
        TalriNoLabel corner = TalriNoLabel.create("T.corner", "corner", -10, 0, panel, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
        corner.setAlignment(TalriNoComponent.Align.Top, TalriNoComponent.Align.Right);
        TalriNoLabel other = TalriNoLabel.create("U.other", "stays", 0, 0);
        // A bottom-right panel with a 10, 20 margin: x is 1024 - 200 - 10 = 814 and y is 768 - 100
        // - 20 = 648.
        Assert.Equal(new Rect(1024 - 200 - 10, 768 - 100 - 20, 200, 100), panel.screenRect);
        Assert.Equal(panel.screenRect, label.screenRect);
        Assert.Same(label, TalriNo.instance().getComponent("label"));
        Host.Run("wait 1");
        // A middle-aligned label puts its text at the centre of the panel: 814 + 100 = 914 and 648
        // + 50 = 698.
        Assert.Contains("  914   698  hello", Host.Screen());
        // Top right with a -10 offset puts the corner text at 814 + 200 - 10 = 1004 and at the
        // panel's top y of 648.
        Assert.Contains(" 1004   648  corner", Host.Screen());
        // Destroying group T removes every "T." component, while "U.other" stays on the screen.
        TalriNo.instance().destroyGui("T");
        Host.Run("wait 1");
        Assert.Null(TalriNo.instance().getComponent("panel"));
        Assert.DoesNotContain("hello", Host.Screen());
        Assert.Contains("stays", Host.Screen());
    }

    [Fact]
    public void AClickGoesToTheTopComponentAndAModalCoversWhatIsBelow()
    {
        Host.Boot("wait 2");
        List<string> clicks = new List<string>();
        TalriNoButton below = TalriNoButton.create("B.below", "below", 0, 0, 300, 300);
        below.registerDelegate("onMouseUp", (c, cmp) => clicks.Add("below"));
        TalriNoWindow modal = TalriNoWindow.create("B.modal", "", 100, 100, 300, 300, true, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
        TalriNoButton above = TalriNoButton.create("B.above", "above", 0, 0, 50, 50, modal);
        above.registerDelegate("onMouseUp", (c, cmp) => clicks.Add("above:" + cmp.name));
        // Click y counts from the bottom, so 120,648 lands 120 down inside the 50-pixel button at
        // modal offset 100; 250,518 lands on bare modal over the lower button and is swallowed;
        // 50,718 lies outside the modal and reaches the lower button.
        Host.Run("click 120 648", "click 250 518", "click 50 718");
        Assert.Equal(new[] { "above:above", "below" }, clicks);
    }

    [Fact]
    public void KeyboardMovesTheFocusAndRunsTheRowHandlers()
    {
        Host.Boot("wait 2");
        AccessibilityManager.Self.Clear();
        List<string> calls = new List<string>();
        TalriNoButton first = TalriNoButton.create("K.first", "first", 0, 0, 10, 10);
        TalriNoButton row = TalriNoButton.create("K.row", "row", 0, 20, 10, 10);
        first.registerDelegate("onMouseUp", (c, cmp) => calls.Add("first"));
        row.registerDelegate("onMouseUp", (c, cmp) => calls.Add("row"));
        // The first component is added with true and the row with its left and right handlers; the
        // expected calls show the focus moving to the row on UpArrow and back to the first
        // component on DownArrow.
        AccessibilityManager.Self.Add(first, true, null, null);
        AccessibilityManager.Self.Add(row, false, (c, cmp) => calls.Add("left"), (c, cmp) => calls.Add("right"));
        // Return and Space both activate the focused component through its onMouseUp delegate, and
        // the arrows call the row's own left and right handlers.
        Host.Run("press UpArrow", "press LeftArrow", "press RightArrow", "press Return", "press RightArrow", "press Return", "press DownArrow", "press Space");
        Assert.Equal(new[] { "left", "right", "row", "right", "row", "first" }, calls);
    }

    [Fact]
    public void EasingsRunWhilePausedAndCompleteOnceUnlessLooping()
    {
        Host.Boot("wait 2");
        // The game is paused before any easing starts, so every easing below has to run during the
        // pause.
        SyderRetroGame.current.Pause();
        int completed = 0, looped = 0, removed = 0;
        float last = -1;
        Easing.easeFloat(0, 10, 0.5f, EasingType.InOutCubic).setOnEasingProgressFloat((e, v) => last = v).setOnEasingComplete(() => completed++);
        // A looping easing never counts as complete, so over 60 frames its 0.1 s cycles leave
        // looped at 0.
        Easing.easeFloat(0, 1, 0.1f).loopMe(EasingLoopType.Loop).setOnEasingComplete(() => looped++);
        // The 9 s easing in group G is still running when the group is removed, so only its
        // removed callback fires, and it fires once.
        Easing.easeFloat(0, 1, 9f, EasingType.Linear, "G").setOnEasingRemoved(e => removed++);
        Host.Run("wait 60");
        EasingManager.removeEasingGroup("G");
        Assert.True(ApplicationManager.PAUSE_PROCESSES);
        Assert.Equal(10f, last);
        Assert.Equal(1, completed);
        Assert.Equal(0, looped);
        Assert.Equal(1, removed);
    }
}
