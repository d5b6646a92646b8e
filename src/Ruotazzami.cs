/*
 * Moves this object in a circle of radius around the origin on the XZ plane, with its angle
 * swinging back and forth by up to three radians.
 */
using UnityEngine;

public class Ruotazzami : MonoBehaviour {
	
	public float radius = 0;
	public float speed = 0;

	void Start () {
	
	}
	
	void Update () {
		float variOsc = Mathf.Sin (Time.time);
		transform.position = new Vector3 (Mathf.Sin((Time.time*speed)+variOsc*3)*radius, 0, Mathf.Cos((Time.time*speed)+variOsc*3)*radius);
	}
}
