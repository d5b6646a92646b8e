using UnityEngine;

public class AutoAddForceScript : MonoBehaviour {
	public bool random = true;
	public float mul = 1.0f;
	
	// Use this for initialization
	void Start () {
		if( random ){
			// Random.Range with ints returns an int that excludes the maximum. Force and torque
			// are applied once at Start, scaled by mul.
			rigidbody.AddForce( new Vector3( Random.Range(-10,20), Random.Range(-30, 10), Random.Range(-10,20) )*mul);
			rigidbody.AddTorque( new Vector3( Random.Range(-40,40), Random.Range(-40, 40), Random.Range(-40,40) )*mul);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
