/*
 * Static pass-throughs that send messages to Unity's Debug log at info, warning or error level.
 */
using UnityEngine;

public class Trace {
	public Trace () {
	}
	
	public static void Log (string message) {
		Debug.Log (message);
	}
	
	public static void LogWarning (string message) {
		Debug.LogWarning (message);
	}
	
	public static void LogError (string message) {
		Debug.LogError (message);
	}
}
