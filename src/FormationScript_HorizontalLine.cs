/*
 * Places ships one after another along the X axis. SetUpFormation fixes each ship's slot at offset
 * plus distance times index, and draws a random jitter once. GetMyPosition adds the mover's start
 * offset and the vertical offset to both.
 */
using UnityEngine;

public class FormationScript_HorizontalLine : FormationScript {


    float distance = 0;
    float offset = 0;
    Vector3 randomDelta = Vector3.zero;

    public override void SetUpFormation() {
        base.SetUpFormation();


        distance = float.Parse(GetTemplateParam("FormationDistance", "9"));
        offset = float.Parse(GetTemplateParam("FormationOffset", "0"));

        myFormationPosition = new Vector3(offset + distance * index, 0, 0);

        float FormationRandomDX = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
        float FormationRandomDY = float.Parse(GetTemplateParam("FormationRandomDY", "0"));

        // The jitter spans only half the parameter each way, so FormationRandomDX 4 gives an X
        // offset between -2 and 2.
        randomDelta = new Vector3(UnityEngine.Random.Range(-FormationRandomDX / 2, FormationRandomDX / 2), 0, UnityEngine.Random.Range(-FormationRandomDY / 2, FormationRandomDY / 2));
    }



    Vector3 myFormationPosition = Vector3.zero;

    public override Vector3 GetMyPosition() {
        Vector3 w = GetPositionLookUp();
        w += mover.GetStartOffset()
                    + verticalOffset + randomDelta;
        return w;
    }

    public override Vector3 GetPositionLookUp() {
        return myFormationPosition;
    }

}
