/*
 * On Awake, scales the particle emission rate by quality level: 0.25 at level 0, 0.5 at 1, 0.75 at
 * 2, unchanged at 3 or 4.
 */
using UnityEngine;

public class ParticleSystemScalerViaQuality : MonoBehaviour {
	
	private float globalQuality;
	
	private ParticleSystem myPS;
	
	void Awake(){
		int level = QualitySettings.GetQualityLevel();
		// A level outside 0 to 4 leaves globalQuality at its default 0, so the emission rate
		// becomes zero.
		switch (level){
			case 0:
				globalQuality = 0.25f;
				break;
			case 1:
				globalQuality = 0.5f;
				break;
			case 2:
				globalQuality = 0.75f;
				break;
			case 3:
				globalQuality = 1f;
				break;
			case 4:
				globalQuality = 1f;
				break;							
		}
		
		myPS = transform.particleSystem;
		
		if (myPS != null){
			myPS.emissionRate = myPS.emissionRate * globalQuality;
		}
		
	}
}
