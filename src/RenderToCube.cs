/*
 * Renders myCamera into the cubemap once, on the first LateUpdate.
 */
using UnityEngine;

public class RenderToCube : MonoBehaviour {
	
	public Cubemap cubemap;
	public Camera	myCamera;
	
	private bool done;
	
	void Start () {
		done = false;
	}
	
	void LateUpdate () {
		if (done)
			return;
		
		myCamera.RenderToCubemap(cubemap);
		
		done = true;
	}
}
