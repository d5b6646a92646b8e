//http://unity3d.com/support/documentation/Components/SL-VertexColor.html

using UnityEngine;

/// <summary>
/// Every fixed step, sets the color of each legacy emitter particle by its height.
/// </summary>
public class VolumetricCloudsScript : MonoBehaviour {
	public Color cloudColor;
	public Color cloudHightlight;
	public float offset = 0.2f;
	public float cloudHeight = 60f;
	public float myHeight;
	private float particleHeight;
	private float cloudAlt;
	private Particle[] particles;
	
	//  UPDATE PARTICLES
	void FixedUpdate() {
		cloudAlt = transform.position.y - myHeight;
		particles = particleEmitter.particles;
		for (int i = 0; i < particles.Length; i++) {
			// Example: with cloudHeight 60 and offset 0.2, a particle 30 units above cloudAlt gets
			// 0.3, which lies 30% of the way to cloudHightlight; Lerp clamps values below 0 and
			// above 1.
			particleHeight = (particles[i].position.y - cloudAlt) / cloudHeight - offset;
			particles[i].color = Color.Lerp(cloudColor, cloudHightlight, particleHeight);
		}
		particleEmitter.particles = particles;
	}
}
