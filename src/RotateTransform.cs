/*
 * Spins the object about its Y axis each frame, at a rate that depends on its height.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour {
	public float speed;
	Vector3 rotation;
	void Start () {

	}
	
	void Update () {
		// Height is truncated and masked to 0..255, so y 300.7 gives 44.
		float rotcorr=(int) transform.position.y & 255;
		transform.Rotate(new Vector3(0,rotcorr,0)*Time.deltaTime*speed);
	}
	

}
