/*
 * One state of a script-driven state machine. On Initialize it creates its definition's script, if
 * there is one, and it destroys that script before the base teardown. It counts the time spent in
 * the state for one-shot delays.
 */
using UnityEngine;
using telvaTro.XMLScript;

public class StateScriptableObjectState : telvaTro.States.State, telvaTro.XMLScript.IScriptable
{
	public StateScriptableObjectStateDef	Def;
	
	public telvaTro.XMLScript.Script			ScriptInstance;
	
	public StateScriptableObjectLogic		Parent;
	
	protected float							_stateTime = 0;
	private System.Collections.Generic.Dictionary<string, bool>			_alreadyProcessed = new System.Collections.Generic.Dictionary<string, bool>();
	
	
	public float stateTime
	{
		get
		{
			return _stateTime;
		}
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		
		if(Def.Script != null)
		{
			ScriptInstance = Def.Script.Instantiate(this);
		}
	}
	
	public override void Destroy ()
	{
		if(ScriptInstance != null)
		{
			ScriptInstance.Destroy();
		}
		
		base.Destroy ();
	}
	
	public override void Update ()
	{
		_stateTime += Time.deltaTime;
		
		base.Update ();
	}
	
	public override string ToString()
	{
		return Def.ID;
	}
	
	/// <summary>
	/// Returns true once per delay string, on the first call after stateTime passes it. For example
	/// "2" fires on the first check after two seconds and then returns false until RestartDelay
	/// clears the record.
	/// </summary>
	public bool Delay(string val)
	{
		if(_alreadyProcessed.ContainsKey(val))
		{
			return false;
		}
		
		float delay = ScriptUtils.float_Parse(val);
		if(_stateTime > delay)
		{
			_alreadyProcessed[val] = true;
			return true; 
		}
		
		return false;
	}
	
	public void RestartDelay()
	{
		_stateTime = 0;
		_alreadyProcessed = new System.Collections.Generic.Dictionary<string, bool>();
	}

}
