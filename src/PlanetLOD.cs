/*
 * Once per second of fixed time, checks the quality level and swaps meshes only when it has
 * changed: levels 2 to 4 put HImesh on the ball and on every atmosphere and show the atmospheres,
 * while 0, 1 and any other level put LOmesh on the ball and hide them.
 */
using UnityEngine;

public class PlanetLOD : MonoBehaviour {
	public Transform[] atmospheres;
	public Transform theBall;

	public Mesh HImesh, LOmesh;

	private float elapsed = 0;
	
	
	private int myQualityLevel;
	
	private MeshFilter mfBall;
	
	void Start () {
		myQualityLevel = -1;
		
		mfBall = theBall.GetComponent<MeshFilter>();
	
	}
	
	/// <summary>
	/// The atmospheres need a MeshFilter only for levels 2 to 4, where their mesh is replaced.
	/// </summary>
	void setMyLOD(int _newQuality){
		switch(_newQuality){
			
		case 0:
				mfBall.mesh = LOmesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = false;
				}
				break;
		case 1:
				mfBall.mesh = LOmesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = false;
				}
				break;
		case 2:
				mfBall.mesh = HImesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = true;
					MeshFilter mfAtm = at.GetComponent<MeshFilter>();
					mfAtm.mesh = HImesh;
				}				
				break;
		case 3:
				mfBall.mesh = HImesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = true;
					MeshFilter mfAtm = at.GetComponent<MeshFilter>();
					mfAtm.mesh = HImesh;
				}
				break;
		case 4:
				mfBall.mesh = HImesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = true;
					MeshFilter mfAtm = at.GetComponent<MeshFilter>();
					mfAtm.mesh = HImesh;
				}
				break;
		default:
				mfBall.mesh = LOmesh;
				foreach (Transform at in atmospheres){
					at.gameObject.active = false;
				}			
				break;
			}
	}
	
	
	void FixedUpdate () {
		elapsed += Time.fixedDeltaTime;

		if (elapsed > 1){
			int qual = QualitySettings.GetQualityLevel();
			
			// myQualityLevel starts at -1, so the first check sets the meshes for any level.
			if (qual != myQualityLevel){
				setMyLOD(qual);
				myQualityLevel = qual;
			}
			
			// The counter is reset to zero rather than reduced by one, so the time past the
			// one-second mark is dropped and checks come slightly more than a second apart.
			elapsed = 0;
		}
	}

}
