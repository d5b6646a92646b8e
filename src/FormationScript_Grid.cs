/*
 * Places one ship of a formation on a grid. SetUpFormation reads spacing, column size and offsets
 * from template parameters, turns the ship's index into a fixed slot, and draws a random jitter
 * once. GetMyPosition adds the mover's start offset and the vertical offset to that slot on every
 * call.
 */
using UnityEngine;

public class FormationScript_Grid : FormationScript {


    float fdx = 0, fdy = 0;
    float offsetx, offsety;
    float colSize;
    Vector3 randomDelta = Vector3.zero;

    public override void SetUpFormation() {
        base.SetUpFormation();


        fdx = float.Parse(GetTemplateParam("FormationDX", "9"));
        fdy = float.Parse(GetTemplateParam("FormationDY", "0"));
        colSize = float.Parse(GetTemplateParam("FormationColSize", "5"));
        offsetx = float.Parse(GetTemplateParam("FormationOffsetX", "0"));
        offsety = float.Parse(GetTemplateParam("FormationOffsetY", "0"));
        // Columns are filled first. For example, with colSize 5, fdx 9, fdy 2 and offsets 0, index
        // 7 gives dx 2 and dy 1, so X = 9 and Z = 2*2 - 5*2/2 = -1. The subtraction centres each
        // column on Z. Note that colSize is floored for the index math but not for that centring.
        int dx = index % Mathf.FloorToInt(colSize);
        int dy = index / Mathf.FloorToInt(colSize);
        myFormationPosition = new Vector3(offsetx + (fdx * dy), 0, offsety + (fdy * dx - (colSize * fdy / 2)));

        float FormationRandomDX = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
        float FormationRandomDY = float.Parse(GetTemplateParam("FormationRandomDY", "0"));

        randomDelta = new Vector3(UnityEngine.Random.Range(-FormationRandomDX, FormationRandomDX), 0, UnityEngine.Random.Range(-FormationRandomDY, FormationRandomDY));
    }

    Vector3 myFormationPosition = Vector3.zero;

    public override Vector3 GetMyPosition() {
        return GetPositionLookUp() + mover.GetStartOffset()
                    + verticalOffset + randomDelta ;
    }

    public override Vector3 GetPositionLookUp() {
        return myFormationPosition;
    }


}
