/*
 * Restarts the animation whenever it stops and plays the "pillarrotate" sound at this object each
 * time.
 */
using UnityEngine;

public class PillarAnimator : MonoBehaviour {
	public Animation myAnimation;
	
	
	// Audio
	private AudioSource myAudioSource;

	
	void Start () {}
	
	void Update () {
		if (!myAnimation.isPlaying){
			myAnimation.Play();
			SyderRetro.SyderRetroAudio.Self.PlaySound("pillarrotate", transform.position);
		}
	}
}
