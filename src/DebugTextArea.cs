using System;
using UnityEngine;
using SyderRetro;

public class DebugTextArea : MonoBehaviour {
	
	private Rect rect = new Rect( 0, 0, 300, 1000 );
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI ()
	{
		// Any failure, such as a missing game or player, is silently skipped.
		try{
		GUI.TextArea( rect, SyderRetroGame.current.logic.player.ship.ToString() );
		} catch(Exception){}
	}
}
