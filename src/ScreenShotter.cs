/*
 * Saves a PNG screenshot named by the local time, with slashes and colons replaced, when the
 * ScreenShot button is pressed.
 */
using UnityEngine;
using System;

public class ScreenShotter:MonoBehaviour {
	
	public KeyCode key;
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetButtonDown("ScreenShot")){
			Application.CaptureScreenshot("SyderArcade_" + System.DateTime.Now.ToString().Replace("/", "_").Replace(":", "_")+ ".png");
		}
	
	}
}
