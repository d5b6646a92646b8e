/*
 * Moves the object on the XZ plane from WASD input, with a speed cap on each axis, damping and
 * limits on Z.
 */
using UnityEngine;

public class ShipCommanderTest : MonoBehaviour {
	
	private Vector3 velocity = new Vector3(0,0,0);
	public float maxZ;
	public float minZ;
	public float XVelMax;
	public float ZVelMax;
	public float accelMul;

	void Start () {
	
	}

	/// <summary>
	/// A and D push along the object's right axis, and W and S along its up axis. Only the world X
	/// and Z of the result are kept, so Y is always dropped.
	/// </summary>
	void Update () {
		if (Input.GetKey (KeyCode.A)) {
			velocity += transform.right*Time.deltaTime*accelMul;
		}
		if (Input.GetKey (KeyCode.D)) {
			velocity -= transform.right*Time.deltaTime*accelMul;
		}
		if (Input.GetKey (KeyCode.W)) {
			velocity += transform.up*Time.deltaTime*accelMul;
		}
		if (Input.GetKey (KeyCode.S)) {
			velocity -= transform.up*Time.deltaTime*accelMul;
		}		
		float clampedvelX = velocity.x;
		float clampedvelZ = velocity.z;
		clampedvelX = Mathf.Clamp (clampedvelX, -XVelMax, XVelMax);
		clampedvelZ = Mathf.Clamp (clampedvelZ, -ZVelMax, ZVelMax);
		velocity = new Vector3 (clampedvelX, 0, clampedvelZ);
		// Damping is applied once per frame, after the step below has been taken from the clamped
		// values before damping.
		velocity *= 0.95f;
		transform.position += new Vector3 (clampedvelX, 0, clampedvelZ);
		// Reaching either Z limit pins the position there and zeroes Z velocity, so the ship stops
		// pushing into the limit.
		if (transform.position.z > maxZ) {
			transform.position = new Vector3(transform.position.x, transform.position.y, maxZ);
			velocity = new Vector3(velocity.x, velocity.y, 0);
		}
		if (transform.position.z < minZ) {
			transform.position = new Vector3(transform.position.x, transform.position.y, minZ);
			velocity = new Vector3(velocity.x, velocity.y, 0);
		}
	}
}
