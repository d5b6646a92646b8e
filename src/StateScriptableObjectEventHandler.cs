/*
 * An event dispatcher with no behavior beyond its base class.
 */
using telvaTro.Events;
using telvaTro.States;
using UnityEngine;
using telvaTro.XMLScript;

public class StateScriptableObjectEventHandler : telvaTro.Events.EventDispatcher
{
	
	public StateScriptableObjectEventHandler() : base()
	{
	}
}
