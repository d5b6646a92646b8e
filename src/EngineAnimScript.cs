using UnityEngine;

public class EngineAnimScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Oscillates the tile counts between 3 and 4, and between 4 and 5.
		renderer.material.SetFloat( "_Xtiles", 3.5f + Mathf.Cos(Time.time*100)/2);
		renderer.material.SetFloat( "_Ytiles", 4.5f + Mathf.Sin(Time.time*200)/2);
	}
}
