using UnityEngine;
using SyderRetro;

public class CPUMover_Circle : CPUMover
{
    //This mover doesn't move by itself. It depends on the formation 
    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        // Position comes entirely from the circle formation; base Update is not called, so no
        // bouncing, clamping or dodging.
        if (formation is FormationScript_Circle)
        {
            transform.position = formation.chunkOffset + ((FormationScript_Circle)formation).Rotate(formation.shipView.logic.speed / 20);
        }
    }

    public override Vector3 GetStartOffset()
    {
        return new Vector3(LevelView.current.RightEdgeX, 0, 0);
    }
}
