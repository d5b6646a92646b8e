using UnityEngine;

public class AnimationDelayScript : MonoBehaviour {
	public float delay = 0.0f;
	private float _time = 0.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		_time += Time.deltaTime;
		// Plays the animation once after delay seconds, then removes only this script.
		if(_time > delay){
			gameObject.animation.Play();
			Destroy(this);
		}
	}
}
