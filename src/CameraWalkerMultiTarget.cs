/*
 * Wanders the main camera like the single-target walker. Start forces startAfter to zero, so the
 * +x drift lasts only one frame. Each new random point also comes with a randomly chosen look-at
 * object. The aim point is smooth-damped from the previous aim toward that object over the same
 * walkTime, so the view pans instead of snapping.
 */
using System;
using UnityEngine;

public class CameraWalkerMultiTarget:MonoBehaviour {
	
	public Transform[] lookatObjects;
	public float 	startAfter;
	public float 	k;
	private float 	kUp;
	
	public float walkTime;
	
	
	
	private float v;
	
	
	private bool positioning;
	
	private Vector3 p;
	private Vector3 currentPos;
	private Vector3 currentV;
	
	private Vector3 newpos;
	
	private Vector3 newlook;
	private Vector3 oldlook;
	private Vector3 currentLook;
	private Vector3 vlook;
	
	private float elapsed;
	
	private bool sliding;
	
	int currentObj;
	
	// Use this for initialization
	void Start() {
		p = Camera.main.transform.position;
		sliding = true;
		startAfter = 0;
		// lookatObjects needs at least one entry, and the aim starts on the first one so the first
		// pan begins there.
		currentLook = lookatObjects[0].transform.position;
		oldlook = currentLook;
		newlook = oldlook;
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
					
					// Integer Range excludes its upper bound, so any index from 0 to Length-1 can
					// come up, including the same object twice in a row.
					currentObj = UnityEngine.Random.Range(0,lookatObjects.Length);
					oldlook = newlook;
					// The object's position is read once here, so the aim does not follow the
					// object if it moves during this leg.
					newlook = lookatObjects[currentObj].transform.position;
					positioning = true;
				}
			
			
				if (positioning){
					Camera.main.transform.position = Vector3.SmoothDamp(Camera.main.transform.position, newpos, ref currentV,  walkTime);
					
					// vlook holds the aim point's own SmoothDamp velocity, separate from currentV,
					// so position and aim ease independently.
					currentLook = Vector3.SmoothDamp(currentLook, newlook, ref vlook,  walkTime);
					
                    Camera.main.transform.LookAt(currentLook, Vector3.up);
				}
			
				if (Vector3.Distance(Camera.main.transform.position, newpos) < 1)
				{
					positioning = false;
				}
			}
	}
}
