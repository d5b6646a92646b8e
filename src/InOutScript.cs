/*
 * Base for scripts that run on a ship as it comes in or goes out. CreateFromDef adds the component
 * named in a definition to the ship's game object and links the definition and ship view to it.
 * Start puts the ship's logic in ghost mode and OnDisable clears it. Subclasses read their
 * settings as strings through GetParam.
 */
using UnityEngine;
using SyderRetro;

public class InOutScript : ShipScript {

	public ShipScriptDef def;

	public static InOutScript CreateFromDef(GenericViewShip target, ShipScriptDef def) {
		
		if (def == null) {
			return null;
		}

		if (string.IsNullOrEmpty(def.ClassName)) {
			return null;
		}

		if (target == null) {
			return null;
		}

		if (target.shipGameObject == null) {
			return null;
		}
		
		// The named class must derive from InOutScript for the cast to yield the component.
		InOutScript ss = target.shipGameObject.AddComponent(def.ClassName) as InOutScript;
		ss.def = def;
		ss.shipView = target;

		return ss;
	}

	public override void Start() {
		if (shipView != null && shipView.logic != null) {
			shipView.logic.ghostMode = true;
		}
	}

	public override void OnDisable() {
		if (shipView != null) {
			shipView.logic.ghostMode = false;	
		}
		base.OnDisable();
	}

	/// <summary>
	/// Names are trimmed before lookup, and values come back as stored. A missing key gives the
	/// default, and so does a missing def, after the call stack is logged.
	/// </summary>
	protected string GetParam(string paramName, string defaultString) {
		if (def == null) {
			Debug.Log("ENR01: InOutScript - GetParams Def Null ->");
			System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();           // get call stack
			System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();  // get method calls (frames)
			
			// write call stack method names
			foreach (System.Diagnostics.StackFrame stackFrame in stackFrames)
			{
				Debug.Log("-->" + stackFrame.GetMethod().Name);   // write method name
			}
			return defaultString;
		}
		paramName = paramName.Trim();
		if (!def.Params.ContainsKey(paramName))
			return defaultString;

		return def.Params[paramName];
	}
}
