using UnityEngine;

/// <summary>
/// Flies this object along the children of originWaypointTransform, restarting each time a run
/// ends.
/// </summary>
public class ColonialGunshipFlow : MonoBehaviour {
	// Duration of flow in seconds
	public int sceneDurationInSec = 0;
	
	// Position from origin waypoints
	public Transform originWaypointTransform;
	public Vector3 deltaPos;
	
	// Possibil start delay
	public float startDelay = .0f;
	
	private Transform[] waypoints;
	private bool again;
	
	private Vector3 restPosition = new Vector3(-10000, 0, 10000);
	
	void Start () {
		// Each flow flies its own copy of the waypoints, shifted by deltaPos, so flows sharing a root
		// leave it where it is.
		Transform flow = Instantiate(originWaypointTransform, originWaypointTransform.position + deltaPos, originWaypointTransform.rotation) as Transform;
		flow.parent = originWaypointTransform.parent;
		waypoints = new Transform[flow.GetChildCount()];
		
		for(int it=0; it<flow.GetChildCount();it++){
			waypoints[it] = flow.GetChild(it);
		}
	
		Fly();
	}
	
	/// <summary>
	/// On completion or removal, the object is parked at restPosition and again is set. FixedUpdate
	/// then restarts the path on the next step.
	/// </summary>
	private void Fly(){
		again = false;
		Easing.easePath(transform, waypoints, sceneDurationInSec,"BATTLE_FLOW")
			.alignPathWithSpeed(true).setDelay(startDelay)
			.setOnEasingComplete(() => {
				again = true;
				transform.position = restPosition;
			})
			.setOnEasingRemoved((Easing es) => { 
				again = true;
				transform.position = restPosition;
			});
	}
	
	private void FixedUpdate(){
		if (again){
			Fly();
		}
	}
	
	/// <summary>
	/// Removes every easing in the BATTLE_FLOW group, not only this object's.
	/// </summary>
	private void OnDestroy(){
		EasingManager.removeEasingGroup("BATTLE_FLOW");
	}
	
}
