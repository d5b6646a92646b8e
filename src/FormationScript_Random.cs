/*
 * Picks a new random spot on every call, offset by the mover's start position.
 */
using UnityEngine;

public class FormationScript_Random : FormationScript {



    public override Vector3 GetMyPosition() {
        return new Vector3(UnityEngine.Random.Range(-50, -20), 0, UnityEngine.Random.Range(10, -10)) + mover.GetStartOffset();
    }
}
