using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A state machine definition: its states, the first one, and optionally a def of the same kind it extends.
/// </summary>
public class StateScriptableObjectDef
{
	[XmlAttribute("ID")]
	public string ID;
	
	[XmlAttribute("FirstState")]
	public string FirstState;
	
	/// <summary>
	/// The name of a def of the same kind whose states this one inherits, unless it defines them itself.
	/// </summary>
	[XmlAttribute("Extends")]
	public string Extends;
	
	[XmlElement("State")]
	public List<StateScriptableObjectStateDef> States = new List<StateScriptableObjectStateDef>();
	
	[XmlIgnore]
	public Dictionary<string, StateScriptableObjectStateDef> ByID = new Dictionary<string, StateScriptableObjectStateDef>();
	
	/// <summary>
	/// Indexes the states by ID, after those inherited from the extended def.
	/// </summary>
	public virtual void Initialize()
	{
		ByID = new Dictionary<string, StateScriptableObjectStateDef>();
		if(!string.IsNullOrEmpty(Extends))
		{
			StateScriptableObjectDef parent = GetDefOfSameType(Extends);
			if(parent != null)
			{
				foreach(KeyValuePair<string, StateScriptableObjectStateDef> pair in parent.ByID)
				{
					ByID[pair.Key] = pair.Value;
				}
				if(FirstState == null)
				{
					FirstState = parent.FirstState;
				}
			}
		}
		foreach(StateScriptableObjectStateDef state in States)
		{
			ByID[state.ID] = state;
		}
	}
	
	protected virtual StateScriptableObjectDef GetDefOfSameType(string defName)
	{
		return null;
	}
}
