/*
 * Shows a power-up message label that starts at a ship's position and drifts while fading. Create
 * builds the label and attaches this component plus an empty target object at the ship's position.
 * It then schedules a half-second fade and grow in, a wait of time_, and a one-second fade out
 * that destroys the label. Update keeps placing the label relative to the target's screen
 * position.
 */
using telvaTro.Processes;
using UnityEngine;

public class PowerUpMessageScript : MonoBehaviour {

	/// <summary>
	/// instanceCount makes each label name unique. activeInstanceCount stacks labels that are shown
	/// at the same time 64 pixels apart, and it drops when a fade-out completes.
	/// </summary>
	protected static int instanceCount;
	protected static int activeInstanceCount;

	public GameObject realTarget;
	public TalriNoLabel label;
	protected float _time;

	public static PowerUpMessageScript Create( string message, float size_, float time_, SyderRetro.GenericViewShip ship ){
		TalriNoLabel label = TalriNoLabel.create(
			"LGui.PowerUpMessage"+instanceCount,
			message,
			0,
			activeInstanceCount*64,
			null,
			TalriNoComponent.Align.Middle,
			TalriNoComponent.Align.Middle);
		label.setSkin("PowerUpMessage");
		PowerUpMessageScript pms = label.gameObject.AddComponent<PowerUpMessageScript>();
		pms.realTarget = new GameObject("PowerUpMessageTarget");
		pms.realTarget.transform.position = ship.shipGameObject.transform.position;
		pms.label = label;
		
		Easing.easeFloat(0,1,0.5f, EasingType.InOutCubic).
			setOnEasingProgressFloat( delegate(Easing es, float val) {
				if(label != null){
					label.setColor(new Color(0.0258f, 0.654f, 0.913f, val ));
					// Font size grows with the easing value. For example, size_ 40 at value 0.5
					// gives 20.
					label.setFontSize((int)(val*size_));
				}
			});
		
		Easing.easeFloat(0,1,time_, EasingType.Linear).setOnEasingComplete(delegate() {
			Easing.easeFloat(0,1,1, EasingType.Linear).
				setOnEasingProgressFloat( delegate(Easing es, float val) {
					if(label != null){
						label.setColor(new Color(0.0258f, 0.654f, 0.913f, 1-val));
					}
				}).setOnEasingComplete(delegate() {
					if(label != null){
						TalriNo.instance().destroyGuiComponent( "LGui", label.name );
					}
					activeInstanceCount--;
				});
		}); 
		
		instanceCount++;
		activeInstanceCount++;
		return pms;
	}

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		_time += Time.deltaTime;
		if(realTarget != null){
			Vector3 screenCoord = Camera.main.WorldToScreenPoint(realTarget.transform.position);
			// Label coordinates are the negated offsets of the screen point from the screen
			// centre. The y offset also grows by 25 pixels per second of _time, which makes the
			// message drift.
			label.x = -(int)(screenCoord.x - Screen.width/2);
			label.y = -(int)(screenCoord.y - Screen.height/2 + _time*25);
		}
	}

	/// <summary>
	/// The target object is separate from the label, so it is destroyed here when this component is
	/// disabled.
	/// </summary>
	public void OnDisable () {
		UnityEngine.GameObject.Destroy(realTarget);
	}
}
