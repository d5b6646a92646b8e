/*
 * Always places the ship at the origin; Update only calls the base.
 */
using UnityEngine;

public class FormationScript_SemiCircle : FormationScript {


    public override Vector3 GetMyPosition() {
        return Vector3.zero;
    }

    public override void Update() {
        base.Update();
    }
}
