/*
 * On start, puts this object and the main camera at the first waypoint, then has iTween move the
 * main camera along all waypoints over sceneDurationInSec seconds, facing along the path.
 */
using UnityEngine;

public class CameraMenuFlow : MonoBehaviour {
	public Transform[] waypoints;

	// Duration of flow in seconds
	public int sceneDurationInSec = 0;

	// waypoints
	private int currentWaypoint = 0;

	// Use this for initialization
	void Start () {
		gameObject.transform.position = waypoints[0].transform.position;
		Camera.main.transform.position = waypoints[0].transform.position;

		MoveToWaypoint();
	}

	void MoveToWaypoint () {
		iTween.MoveTo(Camera.main.gameObject, 
		              iTween.Hash("path", waypoints, "time", sceneDurationInSec, "orienttopath", true, 
		              			"looktime", 0.6, "easetype", "easeInOutSine"));
	}
}
