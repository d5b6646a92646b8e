/*
 * Each frame slerps toward facing target, turned 90 degrees about Y, and pitched by fifty times
 * the change in its own local Y angle since the last frame.
 */
using UnityEngine;

public class InclinatorPro : MonoBehaviour {
	
	public Transform target;
	
	private float curY;
	private float oldY;

	void Start () {}
	
	void Update () {
		oldY = curY;
		curY = transform.localEulerAngles.y;
		
		float deltaY = -Mathf.DeltaAngle(curY, oldY) * 50;
		
		Debug.Log (deltaY);
		
		transform.rotation = Quaternion.Slerp(transform.rotation,
			Quaternion.LookRotation(target.transform.position - transform.position) * Quaternion.Euler(0, 90, 0) *
			Quaternion.Euler( deltaY , 0, 0),
		Time.deltaTime*1f);
	}
}
