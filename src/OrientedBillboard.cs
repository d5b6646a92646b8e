/*
 * Moves this object toward a random point on the XZ plane within 15 units of the origin, smoothly
 * damped over about two seconds, and picks a new point once it is within 0.5 units.
 */
using UnityEngine;

public class OrientedBillboard : MonoBehaviour {
	
	private Vector3  direction;
	private Vector3 oldPos;
	private Vector3 curPos;
	private Transform myTrans;
	private Vector3 currentPos;
	private Vector3 wantedPos;
	private Vector3 vPos;
	private Vector3 initial;
	private Camera myCam;
	
	void Start () {
		myTrans = transform;
		initial = transform.localRotation.eulerAngles;
		Debug.Log(initial);
		
		myCam = Camera.main;
	}
	
	void Update () {
		
		float maxDistanceFromCenter = 15;
		currentPos = Vector3.SmoothDamp(currentPos, wantedPos, ref vPos, 2);

		if (Vector3.Distance(currentPos, wantedPos)<.5){
			wantedPos = new Vector3 (Random.Range(-maxDistanceFromCenter, maxDistanceFromCenter), 0, Random.Range(-maxDistanceFromCenter, maxDistanceFromCenter));
		}
		
		myTrans.position = currentPos;
		
		// direction is this frame's displacement, drawn fifty times longer so it shows up as a
		// debug ray next to the ray toward the camera.
		oldPos = curPos;
		curPos = myTrans.position;
		direction = curPos - oldPos;
		
		
		Vector3 dir = Camera.main.transform.position - myTrans.position;
		
		Debug.DrawRay(curPos, dir);
		Debug.DrawRay(curPos, direction*50);
	}
}
