using UnityEngine;

/// <summary>
/// Points the camera at the target every frame; target must be assigned.
/// </summary>
public class CameraLookAtCHK:MonoBehaviour {
	
	public Transform target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {
	  transform.LookAt(target, Vector3.up);
	}	
	
	
}
