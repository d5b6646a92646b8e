/*
 * Keeps this object at a fixed offset from the main camera and moves it again whenever the
 * camera's position differs from the one stored last time.
 */
using UnityEngine;

//  ###################################################################
//	###################################################################
//  ######### SCRIPT CHE SBALLA INSIEME CON LA TELECAMERA #############
//  ###################################################################
//	###################################################################

public class FixedPosToCamera : MonoBehaviour {
	
	private Camera myCam;
	
	// Camera Local Transform (saved without get every time
	private Transform camTrans;
	
	//method Vars
	private Vector3 myOffset;
	private Vector3 oldCamPos;

	void Start () {
		myCam = Camera.main;
		if (myCam != null)
			camTrans = myCam.transform;
		// The starting world position becomes the offset added to the camera position.
		myOffset = transform.position;
	}
	
	void Update () {
		// Until Camera.main is found, each frame only retries the lookup and returns; the
		// transform is cached on a later frame.
		if (myCam==null){
			myCam = Camera.main;
			return;
		}
		if (camTrans==null){
			camTrans = myCam.transform;
			return;
		}
			
		if (camTrans.position != oldCamPos){
			transform.position = camTrans.position + myOffset;
			oldCamPos = transform.position;
		}
	}

}
