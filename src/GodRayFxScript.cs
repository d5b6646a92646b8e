using UnityEngine;

/// <summary>
/// Drifts, spins and grows its object, then removes it after 5 seconds.
/// </summary>
public class GodRayFxScript : MonoBehaviour {

	public float speed;
	protected float _time;

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update() {

		_time += Time.deltaTime;
		gameObject.transform.Translate(-speed * Time.deltaTime, 0, 0);
		// 5000 degrees per second on x gives a fast spin.
		gameObject.transform.Rotate(5000 * Time.deltaTime, 0, 0);
		gameObject.transform.localScale += Vector3.one * Time.deltaTime * 1;
		if (_time > 5) {
			Destroy(gameObject);
		}
	}
}
