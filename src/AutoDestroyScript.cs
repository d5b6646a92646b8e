/*
 * Destroys its own game object once more fixed-timestep time than duration seconds has passed
 * since Start.
 */
using UnityEngine;

public class AutoDestroyScript : MonoBehaviour {
	
	float _time = 0.0f;
	public float duration = 1;
	
	// Use this for initialization
	void Start () {
		_time = 0;
	}
	
	void FixedUpdate(){
		_time += Time.fixedDeltaTime;
		if(_time > duration ){
			Destroy( gameObject );
		}
	}
}
