using UnityEngine;
using syder;
using SyderRetro;

/// <summary>
/// Removes the ship as soon as this effect starts.
/// </summary>
public class ShipDestroy : InOutScript {

    // Use this for initialization
    override public void Start() {
        base.Start();

        shipView.Destroy();
    }
}
