/*
 * Places ships along a straight line on the X-Z plane whose direction comes from FormationDX and
 * FormationDY. Each index steps one (fdx, fdy) further from the offset. SetUpFormation fixes that
 * slot and a random jitter once, and GetMyPosition adds the mover's start offset and the vertical
 * offset.
 */
using UnityEngine;

public class FormationScript_Line : FormationScript {


    float fdx = 0, fdy = 0;
    float offsetx, offsety;
    Vector3 randomDelta = Vector3.zero;

    public override void SetUpFormation() {
        base.SetUpFormation();


        fdx = float.Parse(GetTemplateParam("FormationDX", "9"));
        fdy = float.Parse(GetTemplateParam("FormationDY", "0"));
        offsetx = float.Parse(GetTemplateParam("FormationOffsetX", "0"));
        offsety = float.Parse(GetTemplateParam("FormationOffsetY", "0"));

        // With the defaults fdx 9 and fdy 0, index 3 sits at X 27 plus offsetx, with Z equal to
        // offsety.
        myFormationPosition = new Vector3(offsetx + fdx * index, 0, offsety + fdy * index);

        float FormationRandomDX = float.Parse(GetTemplateParam("FormationRandomDX", "0"));
        float FormationRandomDY = float.Parse(GetTemplateParam("FormationRandomDY", "0"));

        // Here the jitter spans the full parameter each way, e.g. FormationRandomDX 4 gives -4 to
        // 4.
        randomDelta = new Vector3(UnityEngine.Random.Range(-FormationRandomDX, FormationRandomDX), 0, UnityEngine.Random.Range(-FormationRandomDY, FormationRandomDY));

    }



    Vector3 myFormationPosition = Vector3.zero;

    public override Vector3 GetMyPosition() {
        return GetPositionLookUp() + mover.GetStartOffset()
                    + verticalOffset + randomDelta;
    }

    public override Vector3 GetPositionLookUp() {
        return myFormationPosition;
    }

}
