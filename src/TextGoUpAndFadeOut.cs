using UnityEngine;
using SyderRetro;

/// <summary>
/// Floats text upward, slowing down, and destroys it when the upward speed drops below zero.
/// </summary>
public class TextGoUpAndFadeOut : MonoBehaviour {


    public float force=1;
    public float damping=1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (SyderRetroGame.current.paused)
            return;

        transform.Translate(0, force * Time.deltaTime,0);
        // With force 1 and damping 1 the text rises for about 1 second over about 0.5 units.
        force -= damping * Time.deltaTime;
        if (force < 0) Destroy(this.gameObject);
	}
}
