using UnityEngine;

/// <summary>
/// Turns off emission after duration seconds: destroying this script disables it, and the disable
/// turns emission off.
/// </summary>
public class AutoStopParticlesScript : MonoBehaviour {
	
	float _time = 0.0f;
	public float duration = 1;
	
	// Use this for initialization
	void Start () {
		_time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		if(_time > duration ){
			Destroy( this );
		}
	}
	
	void OnDisable(){
		particleEmitter.emit = false;
	}
}
