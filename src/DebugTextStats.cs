/*
 * Draws SyderRetroStats.Self as text in a white, screen-high box at the top-left corner, because
 * pos2D stays at zero.
 */
using UnityEngine;
using SyderRetro;

public class DebugTextStats : MonoBehaviour {

	protected Vector3 pos2D = Vector3.zero;
	public GUIStyle style = new GUIStyle();
	
	void Start () {
		style.fontSize = 9;
		style.normal.textColor = Color.white;
	}
	
	void OnGUI () {
		GUI.TextArea(new Rect( pos2D.x, pos2D.y, 160, Screen.height ), "" + SyderRetroStats.Self, style);
	}
}
