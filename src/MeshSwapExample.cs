/*
 * Spawns the low-poly prefab when the platform reports iPhone, otherwise the high-poly one, at
 * this object's position.
 */
using UnityEngine;

public class MeshSwapExample : MonoBehaviour {


	public GameObject highPolyObject, lowPolyObject;
	
	void Awake () {
		if (Platforms.platform == Platform.iPhone) {
			Instantiate (lowPolyObject, transform.position, Quaternion.identity);
		} else {
			Instantiate (highPolyObject, transform.position, Quaternion.identity);
		}
	}
}
