using UnityEngine;
using telvaTro.States;
using telvaTro.XMLScript;
using telvaTro.Events;

/// <summary>
/// Runs a state machine whose states are built from Def. StateManager holds only one live state at
/// a time.
/// </summary>
public class StateScriptableObjectLogic : telvaTro.States.Stateable
{
	public StateScriptableObjectDef	Def;

	public string							FirstState;
	public object							Parent;
	
	public string							CurrentStateID;
	
	public VariableManager					Variables = new VariableManager();
	
	protected static int					COUNT = 0;
	
	/// <summary>
	/// If FirstState is unset, the definition's first state is used before the initial change.
	/// </summary>
	public override void Initialize(){
		base.Initialize();
		
		if(FirstState == null)
		{
			FirstState = Def.FirstState;
		}
		
		ChangeState(FirstState);
	}
	
	/// <summary>
	/// A non-empty Template names the state class to create by reflection. Otherwise a plain
	/// StateScriptableObjectState is built.
	/// </summary>
	public void			CreateStateFromDef(StateScriptableObjectStateDef stateDef)
	{
		System.Type type = typeof(StateScriptableObjectState);
		if(!string.IsNullOrEmpty(stateDef.Template))
		{
			type = ReflectionUtils.GetTypeUsingAssembly(stateDef.Template, this);
		}
		
		StateScriptableObjectState	u = System.Activator.CreateInstance(type) as StateScriptableObjectState;
		u.Def = stateDef;
		u.Parent = this;
		
		StateManager.Change(u);
	}
	
	/// <summary>
	/// The current state is destroyed before the new one is created, so its script stops before the
	/// next state's script starts. An id the definition does not hold leaves the current state running.
	/// </summary>
	public void 		ChangeState(object id)
	{
		// Concatenating with an empty string turns any id into a string key for ByID.
		string			sid = string.Empty + id;
		
		if(!Def.ByID.ContainsKey(sid))
		{
			Trace.LogError("state '" + sid + "' not found");
			return;
		}
		
		if(StateManager.Current != null)
		{
			StateManager.Current.Destroy();
		}
		
		CurrentStateID = sid;
		
		StateScriptableObjectStateDef		stateDef = Def.ByID[ sid ];
		
		CreateStateFromDef(stateDef);
		
		// START is written after the change, so it refers to the newly created state.
		IEventManager eventManager = ApplicationManager.Services.Get<IEventManager>();
		eventManager.WriteEvent(StateManager.Current, "START");
	}
	
	public virtual void Destroy()
	{
		StateManager.Destroy();
	}
	
	public virtual void Update()
	{
		_stateManager.Update();
		
		
	}
}
