/*
 * Shows an on-screen info label with any of FPS, version text, screen resolution and quality
 * level, chosen by the show flags.
 */
using UnityEngine;

public class VersionInfo : MonoBehaviour {
	public string version;
	public static string version_string;
	public TalriNoLabel label;
	public bool showFPS;
	public bool showVERSION;
	public bool showRESOLUTION;
	public bool showQUALITY;
	float currentFPS=0;
	float fps=0;
	string fpsstr;
	float elapsed=0;
	// Use this for initialization
	void Start ()  {
		// The label exists only when a flag is set, and Update checks the same condition before
		// writing to it.
		if (showFPS || showQUALITY || showRESOLUTION || showVERSION) {
			label=TalriNoLabel.create("GameInfo.Version",version,200,50,null,
           	                          TalriNoComponent.Align.Bottom,TalriNoComponent.Align.Right);
			label.zorder+=500;
		}
		version_string=version;
	}
	
	// Update is called once per frame
	void Update ()  {
		// Nothing is counted or shown while Tester.resolutionChanged is false.
		if(!Tester.resolutionChanged)
			return;
		string message=string.Empty;
		elapsed+=Time.deltaTime;
		fps++;
		// Frames are totaled until more than a second has passed, so the shown FPS is the count
		// for roughly the last second.
		if(elapsed>1f) {
			currentFPS=fps;
			fps=0;
			elapsed=0;
		}
		if(showFPS) {
			message="FPS:"+currentFPS.ToString()+" ";
		}
		if(showVERSION) {
			message+=version;
		}
		if(showRESOLUTION) {
			message+="\nRES:"+Screen.width+"x"+Screen.height;
		}
		if(showQUALITY) {
			message+="\nQL: "+QualitySettings.GetQualityLevel()+" LOD: "+Shader.globalMaximumLOD;
		}
		if (showFPS || showQUALITY || showRESOLUTION || showVERSION) {
			label.setText(message);
		}
	}
}
