/*
 * Banks this object around local X and/or Z in proportion to its horizontal speed, clamps the tilt
 * to min..max, and adds it to the starting local rotation.
 */
using UnityEngine;

public class Inclinator : MonoBehaviour {
	public bool inclinateX = false;
	public bool inclinateZ = false;
	public float multipler = 1;
	public float min = -50;
	public float max = 50;
	private Vector3 oldPos;
	private Vector3 curPos;
	private Vector3 myStartEuler;
	private Transform myTransform;
	private float dx, dz;
	private Vector3 forward;

	void Start () {
		myTransform = transform;
		myStartEuler = myTransform.localEulerAngles;
		curPos = myTransform.position;
	}
	
	void LateUpdate () {
		oldPos = curPos;
		curPos = myTransform.position;
		// When the object has not moved horizontally, the tilt from the last movement stays in
		// place.
		if (oldPos.z != curPos.z || oldPos.x != curPos.x){
			if (inclinateZ){
				// Example: moving +0.1 in x during a 0.02 s frame with multipler 1 gives dz = -5
				// degrees.
				dz = (oldPos.x - curPos.x)/Time.deltaTime*multipler;
				dz = Mathf.Clamp(dz, min, max);
			}
			if (inclinateX){
				dx = (oldPos.z - curPos.z)/Time.deltaTime*multipler;
				if (myTransform.forward.z > 0)
					dx = -dx;
				dx = Mathf.Clamp(dx, min, max);
			}
			
			myTransform.localEulerAngles = new Vector3(dx, 0 ,dz) + myStartEuler;
			Debug.DrawLine(myTransform.position, myTransform.forward*100, Color.red);
		}
	}
}
