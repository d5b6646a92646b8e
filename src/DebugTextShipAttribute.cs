/*
 * Draws the ship's logic debug string in a small white text box that follows the ship. The y
 * coordinate is flipped because GUI coordinates start at the top of the screen.
 */
using UnityEngine;
using SyderRetro;

public class DebugTextShipAttribute : MonoBehaviour {

	public GenericViewShip ship;
	protected Vector3 pos2D = Vector3.zero;
	public GUIStyle style = new GUIStyle();
	
	void Start () {
		style.fontSize = 9;
		style.normal.textColor = Color.white;
	}
	
	void Update () {
		pos2D = Camera.main.WorldToScreenPoint(ship.shipGameObject.transform.position);
	}
	
	void OnGUI () {
		GUI.TextArea(new Rect( pos2D.x, Screen.height-pos2D.y, 160, 300 ), "" + ship.logic.DebugString(), style);
	}
}
