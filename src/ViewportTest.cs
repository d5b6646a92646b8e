/*
 * Projects the midpoints of the four screen edges onto the y = 0 world plane and moves four marker
 * transforms there each frame.
 */
using UnityEngine;

public class ViewportTest : MonoBehaviour {

	public Transform[] sphere;
	public Transform cube1;
	
	public float maxZ;
	
	void Start () {
		
	}
	
	void Update () {
		// Edge midpoints at depth maxZ give rays from the camera position. sphere needs at least
		// four entries.
		Vector3 pt1 = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, maxZ));
		Vector3 pt2 = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, maxZ));
		Vector3 pt3 = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, maxZ));
		Vector3 pt4 = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, maxZ));
		Vector3 planeP = Camera.main.transform.position;
		Vector3 int1 = intersectPlane(planeP, pt1, Vector3.zero, Vector3.up);
		Vector3 int2 = intersectPlane(planeP, pt2, Vector3.zero, Vector3.up);
		Vector3 int3 = intersectPlane(planeP, pt3, Vector3.zero, Vector3.up);
		Vector3 int4 = intersectPlane(planeP, pt4, Vector3.zero, Vector3.up);
		sphere[0].transform.position = int1;
		sphere[1].transform.position = int2;
		sphere[2].transform.position = int3;
		sphere[3].transform.position = int4;
	}
	
	/// returns the intersection between the line through lp1 and lp2 and the plane through p1 with the given normal,
	/// or Vector3.zero if they are parallel
	public Vector3 intersectPlane(Vector3 lp1, Vector3 lp2, Vector3 p1, Vector3 normal) {
		Vector3 intersectPoint = Vector3.zero;
		// Solves for the point lp1 + fac * (lp2 - lp1) that lies on the plane. For example, from
		// (0,10,0) toward (0,8,2) with the y = 0 plane, fac = -10 / -2 = 5, giving the point
		// (0,0,10).
		Vector3 lpDiff = lp2 - lp1;
		float dotNumerator = Vector3.Dot(normal,lpDiff);
		if (Mathf.Abs(dotNumerator) > 0.000001f) {  
			Vector3 w = p1 - lp1;
			float fac = Vector3.Dot(normal,w) / dotNumerator; 
			intersectPoint = lp1 + fac * lpDiff;  
		}
		return intersectPoint;
	}
	
}
