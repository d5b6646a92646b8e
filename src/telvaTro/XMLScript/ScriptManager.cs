// The script language of the state definitions (levels, waves, ships, achievements).
//
// A state def carries an optional <Script>, made of rules. Every frame, while its state is current, each
// rule runs its tests in order; when all pass, it runs its actions in order. A rule with Once="true" runs
// at most once for the life of its state.
//
//   <State ID="Wait">
//     <Script>
//       <Rule Once="true">
//         <On Event="START"/>                              an event from the owner state, not read yet by its logic
//         <If Call="Delay" Args="2"/>                      bool method; Not="true" negates it
//         <IfVar Var="kills" AtLeast="3"/>                 variable test: Is="text" or AtLeast="number"
//         <Do Call="ChangeState" Args="Next"/>             method call with string arguments
//         <Do Target="$SR" Call="Pause2" Args="x"/>        call on a located object
//         <Set Var="kills" Value="0"/>  <Add Var="kills" Value="1"/>
//         <Write Event="DONE" Source="PARENT"/>            event written through IEventManager
//       </Rule>
//     </Script>
//   </State>
//
// Calls: Call is the method name; Args are split on ',' (or given as <Arg>..</Arg> children); "{name}" in an
// argument is replaced by the variable's value. Arguments are converted to the parameter types (string, object,
// numbers, bool, enums). With no Target the method is looked for on the owner (the state), then up its Parent
// chain (its logic, the logic's Parent...), taking the first that has it with that many parameters.
// Object names (Target, Source): THIS (the owner state), PARENT (its logic), an alias from Alias.xml, or a name
// given to the external locators ("$Name" a service, "^A|B" the service of type A.B, "CURRENT_LEVEL" the level);
// ".member" after a name follows fields and properties. For events, Source="ANY" matches any source, and a
// name no locator knows is a named source such as THE_PLAYER_SHIP.
// Variables belong to the first object up the owner's Parent chain that has Variables (a logic's), else to
// the script; so does the memory of the events read: each logic reads an event once, other logics still see it.
// Events stay until the event manager is cleared.
// Alias.xml: <Aliases><Alias Name="LEVEL" Value="CURRENT_LEVEL"/></Aliases>.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using telvaTro.Events;
using telvaTro.Processes;

namespace telvaTro.XMLScript
{
	/// <summary>
	/// Runs the live scripts every frame.
	/// </summary>
	public class ScriptManager : IProcess
	{
		private static ScriptLocator _locator = new ScriptLocator();
		private static List<Script> _scripts = new List<Script>();
		
		public static ScriptLocator Locator
		{
			get
			{
				return _locator;
			}
		}
		
		internal static EventManager Events
		{
			get
			{
				return ApplicationManager.Services.Get<IEventManager>() as EventManager;
			}
		}
		
		/// <summary>
		/// Loads the aliases from the file, or from the Resources text asset "Alias" when there is no such file.
		/// </summary>
		public ScriptManager(string aliasFile)
		{
			_scripts = new List<Script>();
			string text = null;
			if(File.Exists(aliasFile))
			{
				text = File.ReadAllText(aliasFile);
			}
			else
			{
				TextAsset asset = Resources.Load("Alias") as TextAsset;
				text = asset != null ? asset.text : null;
			}
			if(text == null)
			{
				Error("no alias file " + aliasFile);
				return;
			}
			foreach(XElement alias in XDocument.Parse(text).Root.Elements("Alias"))
			{
				_locator.AddAlias((string)alias.Attribute("Name"), (string)alias.Attribute("Value"));
			}
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		internal static void Register(Script script)
		{
			_scripts.Add(script);
		}
		
		internal static void Unregister(Script script)
		{
			_scripts.Remove(script);
		}
		
		/// <summary>
		/// THIS, PARENT and located objects; ANY is null (any source); another name stands for itself.
		/// </summary>
		internal static object FindSource(string name, object owner)
		{
			if(name == "ANY")
			{
				return null;
			}
			return _locator.GetObject(name, owner) ?? name;
		}
		
		/// <summary>
		/// Reports a script fault and goes on.
		/// </summary>
		public static void Error(string message)
		{
			UnityEngine.Debug.LogError("Script: " + message);
		}
		
		public void Initialize()
		{
		}
		
		public void Update()
		{
			foreach(Script script in _scripts.ToArray())
			{
				if(!script.destroyed)
				{
					script.Run();
				}
			}
		}
		
		public void Destroy()
		{
			_scripts.Clear();
		}
	}
}
