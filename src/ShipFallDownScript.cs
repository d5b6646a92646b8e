using UnityEngine;
using syder;

/// <summary>
/// Sinks the ship 10 units per second on y while it stays ghosted; it never stops on its own.
/// </summary>
public class ShipFallDownScript : InOutScript {

	// Use this for initialization
	override public void Start() {
		base.Start();

	}
	
	// Update is called once per frame
	override public void Update() {
		Vector3 pos = this.gameObject.transform.position;
		pos.y -= Time.deltaTime * 10;
		this.gameObject.transform.position = pos;
	}
}
