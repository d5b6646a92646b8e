/*
 * Loads a two-state scripted object from XML and ticks it with a running ScriptManager for 40
 * frames. The rules cover one that runs once, a condition that calls into an outside object
 * reached through a locator and an alias, a counter variable, a delay, and an event that changes
 * the state. Target records the calls it gets and reports an open flag, which the loop turns on at
 * frame 5 and off at frame 7.
 */
using ApplicationManager = telvaTro.Core.ApplicationManager;
using System.Collections.Generic;
using System.IO;
using telvaTro.Events;
using telvaTro.XMLScript;
using Xunit;

public class ScriptTests
{
    public class Target
    {
        public List<string> calls = new List<string>();
        public bool open;
        public void Record(string a, string b) { calls.Add(a + "+" + b); }
        public bool IsOpen() { return open; }
    }

    class Locator : IScriptExternalLocator
    {
        public Target target = new Target();
        public object GetObject(string name) { return name == "@target" ? target : null; }
    }

    const string Def = @"<StateScriptableObjectDef ID='door' FirstState='Closed'>
  <State ID='Closed'>
    <Script>
      <Rule Once='true'><On Event='START'/><Set Var='n' Value='0'/><Do Target='DOOR' Call='Record' Args='started,{n}'/></Rule>
      <Rule><If Target='@target' Call='IsOpen'/><Add Var='n' Value='1'/></Rule>
      <Rule><IfVar Var='n' AtLeast='2'/><If Call='Delay' Args='0.5'/><Write Event='OPENED' Source='PARENT'/></Rule>
      <Rule><On Event='OPENED' Source='PARENT'/><Do Call='ChangeState' Args='Open'/></Rule>
    </Script>
  </State>
  <State ID='Open'/>
</StateScriptableObjectDef>";

    [Fact]
    public void ScriptCallsConditionsDelaysEventsLocatorsAndAliases()
    {
        ApplicationManager.Initialize();
        string aliases = Path.GetTempFileName();
        File.WriteAllText(aliases, "<Aliases><Alias Name='DOOR' Value='@target'/></Aliases>");
        Locator locator = new Locator();
        ScriptManager.Locator.AddExternalLocator(locator);
        ScriptManager manager = new ScriptManager(aliases);
        ApplicationManager.Run(manager);

        StateScriptableObjectLogic logic = new StateScriptableObjectLogic();
        logic.Def = new XMLLoader().LoadFromString<StateScriptableObjectDef>(Def);
        logic.Def.Initialize();
        logic.Initialize();
        // The Add rule runs only while IsOpen is true, on frames 5 and 6, so n reaches 2 and then
        // stays there. That meets AtLeast 2, so the 0.5 delay runs, OPENED is written and the
        // state changes to Open. The Once rule records started+0 a single time.
        for (int frame = 0; frame < 40; frame++)
        {
            if (frame == 5) locator.target.open = true;
            if (frame == 7) locator.target.open = false;
            logic.Update();
            ApplicationManager.Update();
        }
        Assert.Equal(new[] { "started+0" }, locator.target.calls);
        Assert.Equal("Open", logic.CurrentStateID);
        Assert.Equal(2f, logic.Variables.GetFloat("n"));

    }
}
