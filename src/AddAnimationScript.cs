using UnityEngine;
using syder;

/// <summary>
/// Plays the animation named by animationName (default "idle") when started, and does nothing per
/// frame.
/// </summary>
public class AddAnimationScript : InOutScript {
	const string ANIMATION_NAME = "animationName";

	// Use this for initialization
	override public void Start() {
		base.Start();
		string animationName = GetParam(ANIMATION_NAME, "idle");
		this.gameObject.animation.Play(animationName);
	}
	
	// Update is called once per frame
	override public void Update() {
	}
}
