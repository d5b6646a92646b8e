/*
 * Spreads ships along the Z axis outward from the centre, alternating sides. It looks up the
 * ship's index in a fixed table and scales the result by 6 units.
 */
using UnityEngine;

public class FormationScript_VerticalLine : FormationScript {


    /// <summary>
    /// Index 0 is the centre, 1 and 2 become Z 6 and -6 after scaling, and 3 and 4 become 12 and
    /// -12. Only indexes 0 to 12 have entries.
    /// </summary>
    static protected Vector3[] targetlookup = new Vector3[]
        {
            new Vector3( 0, 0,  0),
            new Vector3( 0, 0,  1),
            new Vector3( 0, 0, -1),
            new Vector3( 0, 0,  2),
            new Vector3( 0, 0, -2),
            new Vector3( 0, 0,  3),
            new Vector3( 0, 0, -3),
            new Vector3( 0, 0,  4),
            new Vector3( 0, 0, -4),
            new Vector3( 0, 0,  5),
            new Vector3( 0, 0, -5),
            new Vector3( 0, 0,  6),
            new Vector3( 0, 0, -6)
        };



    public override Vector3 GetMyPosition() {
        // This formation shifts ships by a VerticalPosition parameter on Z rather than by
        // verticalOffset.
        Vector3 verticalPosition = new Vector3(0, 0, float.Parse(GetTemplateParam("VerticalPosition", "0")));
        Vector3 w = FormationScript_VerticalLine.targetlookup[index] * 6;

        w += mover.GetStartOffset() + verticalPosition;
        return w;
    }

    public override Vector3 GetPositionLookUp() {

        return FormationScript_VerticalLine.targetlookup[index] * 6;
    }

}
