/*
 * Drifts the main camera along +x at 5 units per second until startAfter seconds pass. After that
 * it keeps picking a random point in a cube of half-size k around the camera's starting position
 * and smooth-damps the camera toward it, aiming at lookatObject when one is set. Once the camera
 * is within 1 unit of the point, it draws a new point on the next frame.
 */
using System;
using UnityEngine;

public class CameraWalker:MonoBehaviour {
	
	public Transform 	lookatObject;
	public float 	startAfter;
	public float k;
	private float kUp;
	
	public float walkTime;
	
	
	
	private float v;
	
	
	private bool positioning;
	
	private Vector3 p;
	private Vector3 currentPos;
	private Vector3 currentV;
	
	private Vector3 newpos;
	
	private float elapsed;
	
	private bool sliding;
	
	// Use this for initialization
	void Start() {
		// The anchor is taken before any drift, so every random point is centred on the starting
		// position, not the drifted one.
		p = Camera.main.transform.position;
		sliding = true;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		elapsed  += Time.deltaTime;
		if( sliding ) {
			Camera.main.transform.position += new Vector3( 
				Time.deltaTime * 5,
				0,
				0
			);
		}
		
			if (elapsed > startAfter) {
				sliding = false;
				if ( !positioning ) {
					newpos = new Vector3( 
						UnityEngine.Random.Range(p.x - k, p.x + k),
						UnityEngine.Random.Range(p.y - k, p.y + k),
						UnityEngine.Random.Range(p.z - k, p.z + k)
					);
					
					positioning = true;
				}
			
			
				if (positioning){
					Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, newpos, ref currentV,  walkTime);
					
					if(lookatObject != null)
					{
                        Camera.main.transform.LookAt(lookatObject.transform.position, Vector3.up);
					}
				}
			
				// Clearing positioning makes the next LateUpdate draw a fresh point, and the
				// 1-unit tolerance keeps SmoothDamp's slow tail from holding the camera on one
				// point.
				if (Vector3.Distance(Camera.main.transform.position, newpos) < 1)
				{
					positioning = false;
				}
			}
	}
}
