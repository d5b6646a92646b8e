/*
 * Stays where placed apart from the base bounce, dodge and push handling, and spawns at the
 * level's right edge with y 0.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_Fixed : CPUMover
{

    public override void Update()
    {
        base.Update();

    }

    public override Vector3 GetStartOffset()
    {
        return new Vector3(LevelView.current.RightEdgeX, 0, 0);
    }

    public override void ExtraForce(Vector3 extraForce)
    {
        // Ships fixed on another GameObject ignore collision pushes.
        if (formation is FormationScript_FixedOnGameObject) return;
        base.ExtraForce(extraForce);
    }
}
