/*
 * Keeps a fixed x gap to the player ship, leaving y and z to the base update, and ignores pushes
 * when the formation is fixed on a GameObject.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_FixedPlayerRelative : CPUMover
{
    /// <summary>
    /// Negative infinity marks the gap as not yet measured.
    /// </summary>
    private float xgap = float.NegativeInfinity;

    public override void Update()
    {
        if (myTransform == null) return;
        if (PlayerViewShip.current.shipGameObject == null) return;

        if (this.xgap == float.NegativeInfinity)
        {
            // The first frame with a player ship only records the gap; e.g. player x 10 and ship x
            // 40 give -30, so the player at 15 puts the ship at 45.
            this.xgap = PlayerViewShip.current.shipGameObject.transform.position.x - myTransform.position.x;
            return;
        }

        // Runs before base.Update's pause check, so the ship tracks the player even while paused.
        myTransform.position = new Vector3(
            PlayerViewShip.current.shipGameObject.transform.position.x - this.xgap,
            myTransform.position.y,
            myTransform.position.z);

        base.Update();
    }

    public override Vector3 GetStartOffset()
    {
        return new Vector3(LevelView.current.RightEdgeX, 0, 0);
    }

    public override void ExtraForce(Vector3 extraForce)
    {
        if (formation is FormationScript_FixedOnGameObject) return;
        base.ExtraForce(extraForce);
    }
}
