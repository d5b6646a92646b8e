/*
 * Base for visual effect scripts on a ship. CreateFromDef adds the component named by a definition
 * to the ship's game object and links the definition and ship view to it. GetParam reads its
 * string settings.
 */
using UnityEngine;
using SyderRetro;

public class ShipGfxScript : ShipScript {

	public ShipScriptDef def;

	public GameObject genericOtherGameObjectRef;

	public static ShipGfxScript CreateFromDef(GenericViewShip target, ShipScriptDef def) {
		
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
		
		// The named class must derive from ShipGfxScript for the cast to yield the component.
		ShipGfxScript ss = target.shipGameObject.AddComponent(def.ClassName) as ShipGfxScript;
		ss.def = def;
		ss.shipView = target;

		return ss;
	}

	/// <summary>
	/// Unlike the InOutScript version, this does not test def for null before the lookup.
	/// </summary>
	protected string GetParam(string paramName, string defaultString) {
		paramName = paramName.Trim();
		if (!def.Params.ContainsKey(paramName))
			return defaultString;

		return def.Params[paramName];
	}
}
