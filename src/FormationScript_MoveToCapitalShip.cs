/*
 * Aims each ship 100 units above a point on a capital ship found by name. That point is the child
 * named "TurretPH" plus the ship's index, looked up afresh on every call.
 */
using UnityEngine;

public class FormationScript_MoveToCapitalShip : FormationScript {


    /// <summary>
    /// This array is shared by all instances and has room for indexes 0 to 9. If the ship or turret
    /// is not found, the point last stored for that index, or zero, is used.
    /// </summary>
    static protected Vector3[] targetlookup = new Vector3[10];

    protected override bool placedInWorld {
        get { return true; }
    }

    public override Vector3 GetMyPosition() {
        string capitalName = GetTemplateParam("CapitalGameObjectName", string.Empty);
        if (capitalName != string.Empty) {
            GameObject capitalShip = GameObject.Find(capitalName);
            if (capitalShip != null) {
                Transform t = Find(capitalShip.transform, "TurretPH" + index);
                if (t != null) {
                    targetlookup[index] = t.gameObject.transform.position;
                }
            }
        }

        return targetlookup[index] + Vector3.up * 100;
    }

    /// <summary>
    /// Searches depth-first, testing a node before its children, so the first match in that order
    /// is returned. It returns null if no node matches.
    /// </summary>
    protected Transform Find(Transform parent, string name) {
        if (parent.gameObject.name == name) {
            return parent;
        } else {
            for (int i = 0; i < parent.GetChildCount(); i++) {
                var found = Find(parent.GetChild(i), name);
                if (found != null) return found;
            }
        }

        return null;
    }
}
