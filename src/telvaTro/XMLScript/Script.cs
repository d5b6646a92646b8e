using System.Collections.Generic;
using System.Xml.Serialization;

namespace telvaTro.XMLScript
{
	/// <summary>
	/// A script as a definition carries it, and, once instantiated for an owner, a live script that the
	/// ScriptManager runs every frame. The language is described at the top of ScriptManager.
	/// </summary>
	public class Script
	{
		[XmlElement("Rule")]
		public List<ScriptRule> Rules = new List<ScriptRule>();
		
		[XmlIgnore]
		public IScriptable Owner;
		
		[XmlIgnore]
		public VariableManager Variables;
		
		private HashSet<ScriptRule> _fired = new HashSet<ScriptRule>();
		private bool _destroyed = false;
		
		[XmlIgnore]
		public bool destroyed
		{
			get
			{
				return _destroyed;
			}
		}
		
		/// <summary>
		/// A live copy of this script for the owner, registered with the ScriptManager.
		/// </summary>
		public Script Instantiate(IScriptable owner)
		{
			Script instance = new Script();
			instance.Rules = Rules;
			instance.Owner = owner;
			instance.Variables = FindVariables(owner);
			ScriptManager.Register(instance);
			return instance;
		}
		
		public void Destroy()
		{
			_destroyed = true;
			ScriptManager.Unregister(this);
		}
		
		/// <summary>
		/// The variables of the first object up the owner's Parent chain that keeps some, else the script's own.
		/// </summary>
		private static VariableManager FindVariables(object owner)
		{
			for(object o = owner; o != null; o = ReflectionUtils.GetMember(o, "Parent"))
			{
				VariableManager variables = ReflectionUtils.GetMember(o, "Variables") as VariableManager;
				if(variables != null)
				{
					return variables;
				}
			}
			return new VariableManager();
		}
		
		/// <summary>
		/// Runs every rule whose tests all pass; stops as soon as an action destroys the script.
		/// </summary>
		public void Run()
		{
			foreach(ScriptRule rule in Rules)
			{
				if(_destroyed)
				{
					return;
				}
				if(rule.Once && _fired.Contains(rule))
				{
					continue;
				}
				if(rule.Run(this))
				{
					_fired.Add(rule);
				}
			}
		}
	}
	
	/// <summary>
	/// Tests (On, If, IfVar) and actions (Do, Set, Add, Write), in the order written.
	/// </summary>
	public class ScriptRule
	{
		[XmlAttribute("Once")]
		public bool Once = false;
		
		[XmlElement("On", typeof(ScriptOn))]
		[XmlElement("If", typeof(ScriptIf))]
		[XmlElement("IfVar", typeof(ScriptIfVar))]
		[XmlElement("Do", typeof(ScriptDo))]
		[XmlElement("Set", typeof(ScriptSet))]
		[XmlElement("Add", typeof(ScriptAdd))]
		[XmlElement("Write", typeof(ScriptWrite))]
		public List<ScriptStep> Steps = new List<ScriptStep>();
		
		public bool Run(Script script)
		{
			foreach(ScriptStep step in Steps)
			{
				if(step.IsTest && !step.Test(script))
				{
					return false;
				}
			}
			foreach(ScriptStep step in Steps)
			{
				if(script.destroyed)
				{
					break;
				}
				if(step.IsTest)
				{
					step.Consume(script);
				}
				else
				{
					step.Execute(script);
				}
			}
			return true;
		}
	}
	
	public abstract class ScriptStep
	{
		public virtual bool IsTest
		{
			get
			{
				return false;
			}
		}
		
		public virtual bool Test(Script script)
		{
			return true;
		}
		
		public virtual void Consume(Script script)
		{
		}
		
		public virtual void Execute(Script script)
		{
		}
		
		/// <summary>
		/// Replaces each {name} with the value of that variable.
		/// </summary>
		protected static string Expand(Script script, string text)
		{
			if(text == null || text.IndexOf('{') < 0)
			{
				return text;
			}
			foreach(KeyValuePair<string, string> variable in script.Variables.All)
			{
				text = text.Replace("{" + variable.Key + "}", variable.Value);
			}
			return text;
		}
	}
	
	/// <summary>
	/// A method called by name; Target names the object, else the owner and its Parent chain are searched.
	/// </summary>
	public class ScriptCall : ScriptStep
	{
		[XmlAttribute("Call")]
		public string Method;
		
		[XmlAttribute("Target")]
		public string Target;
		
		[XmlAttribute("Args")]
		public string Args;
		
		[XmlElement("Arg")]
		public List<string> ArgList = new List<string>();
		
		protected object Invoke(Script script)
		{
			List<string> args = new List<string>();
			if(!string.IsNullOrEmpty(Args))
			{
				args.AddRange(Args.Split(','));
			}
			args.AddRange(ArgList);
			for(int i = 0; i < args.Count; i++)
			{
				args[i] = Expand(script, args[i]);
			}
			
			if(!string.IsNullOrEmpty(Target))
			{
				object target = ScriptManager.Locator.GetObject(Expand(script, Target), script.Owner);
				if(target == null)
				{
					ScriptManager.Error("no object '" + Target + "' for " + Method);
					return null;
				}
				return ReflectionUtils.Invoke(target, Method, args);
			}
			for(object o = script.Owner; o != null; o = ReflectionUtils.GetMember(o, "Parent"))
			{
				if(ReflectionUtils.HasMethod(o, Method, args.Count))
				{
					return ReflectionUtils.Invoke(o, Method, args);
				}
			}
			ScriptManager.Error("no method '" + Method + "' with " + args.Count + " arguments");
			return null;
		}
	}
	
	public class ScriptIf : ScriptCall
	{
		[XmlAttribute("Not")]
		public bool Not = false;
		
		public override bool IsTest
		{
			get
			{
				return true;
			}
		}
		
		public override bool Test(Script script)
		{
			object result = Invoke(script);
			return (result is bool && (bool)result) != Not;
		}
	}
	
	public class ScriptDo : ScriptCall
	{
		public override void Execute(Script script)
		{
			Invoke(script);
		}
	}
	
	/// <summary>
	/// Passes while an event of that name from Source is there that the logic has not read, and reads it when
	/// the rule runs. Source is
	/// THIS (the default), PARENT, ANY, an object name, or else the name of a named source.
	/// </summary>
	public class ScriptOn : ScriptStep
	{
		[XmlAttribute("Event")]
		public string Event;
		
		[XmlAttribute("Source")]
		public string Source = "THIS";
		
		public override bool IsTest
		{
			get
			{
				return true;
			}
		}
		
		protected object Find(Script script)
		{
			return ScriptManager.Events == null ? null : ScriptManager.Events.FindEvent(ScriptManager.FindSource(Source, script.Owner), Event, script.Variables.readEvents);
		}
		
		public override bool Test(Script script)
		{
			return Find(script) != null;
		}
		
		public override void Consume(Script script)
		{
			script.Variables.readEvents.Add(Find(script));
		}
	}
	
	/// <summary>
	/// Writes an event through the IEventManager service.
	/// </summary>
	public class ScriptWrite : ScriptStep
	{
		[XmlAttribute("Event")]
		public string Event;
		
		[XmlAttribute("Source")]
		public string Source = "THIS";
		
		public override void Execute(Script script)
		{
			ScriptManager.Events.WriteEvent(ScriptManager.FindSource(Source, script.Owner), Expand(script, Event));
		}
	}
	
	/// <summary>
	/// Passes when the variable equals Is, or is at least AtLeast (as numbers).
	/// </summary>
	public class ScriptIfVar : ScriptStep
	{
		[XmlAttribute("Var")]
		public string Var;
		
		[XmlAttribute("Is")]
		public string Is;
		
		[XmlAttribute("AtLeast")]
		public string AtLeast;
		
		public override bool IsTest
		{
			get
			{
				return true;
			}
		}
		
		public override bool Test(Script script)
		{
			if(Is != null)
			{
				return script.Variables.Get(Var) == Expand(script, Is);
			}
			return script.Variables.GetFloat(Var) >= ScriptUtils.float_Parse(Expand(script, AtLeast));
		}
	}
	
	public class ScriptSet : ScriptStep
	{
		[XmlAttribute("Var")]
		public string Var;
		
		[XmlAttribute("Value")]
		public string Value;
		
		public override void Execute(Script script)
		{
			script.Variables.Set(Var, Expand(script, Value));
		}
	}
	
	public class ScriptAdd : ScriptSet
	{
		public override void Execute(Script script)
		{
			script.Variables.Add(Var, ScriptUtils.float_Parse(Expand(script, Value)));
		}
	}
}
