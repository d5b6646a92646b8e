/*
 * Each LateUpdate copies up to 1000 live particles from the attached particle system and stores
 * their count in ParticlesNum.
 */
using UnityEngine;

public class HowManyParticles : MonoBehaviour {
	
	public int ParticlesNum = 0;
	
	private ParticleSystem myPS;
	
	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[1000];
	
	void Start () {
		myPS = transform.particleSystem;
		particles = new ParticleSystem.Particle[1000];
	}
	
	void LateUpdate () {
		if (myPS == null){
			return;
		}
		ParticlesNum = myPS.GetParticles(particles);
	}
}
