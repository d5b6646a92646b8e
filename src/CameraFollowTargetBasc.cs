/*
 * Moves this camera each frame to hover over the target. Its x is smoothed toward the target's x
 * plus a lead taken from the target's x velocity. Its height rises with how far off-centre the
 * target sits on screen, plus a zoom offset, and its z copies the target's z. Rotation tilts with
 * the target's z and sways over time, and the zoom offset eases toward a target value once that
 * value has a positive y.
 */
using UnityEngine;

public class CameraFollowTargetBasc : MonoBehaviour 
{
	
	public Transform target;
	
	public float angleMUL;
	
	private Quaternion wantedRot;
	private Quaternion currentRot;
	
	private Vector3 posV;
	private Vector3 currentPos;
	private Vector3 wantedPos;
	
	
	private float kPos;
	private float kPosV;
	private float oldTime;
	
	private float speedTT;
	
	/// <summary>
	/// NegativeInfinity marks that no earlier frame exists, so the first Update uses zero lead
	/// instead of a jump from an unknown position.
	/// </summary>
	private float xoldPos = float.NegativeInfinity;
	private float shakeForce;
	
	[HideInInspector]
	public Vector2 _zoomValue = Vector2.zero; 
	private Vector2 _zoomTarget = Vector2.zero; 
	private float _zoomTime;
	
	// Use this for initialization
	void Start () {
		currentRot = transform.rotation;
		
		currentPos = transform.position;
		wantedPos = currentPos;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 vpos = Camera.main.WorldToViewportPoint(target.position); // squish vpos.x tra 0 e 1 in -1 e +1 -> basta fare (n-0.5)*2
		// Maps viewport x from 0..1 to -1..1: a viewport x of 0.75 gives 0.5, and the camera
		// height then gains |0.5*3| = 1.5.
		float dirX = (vpos.x - 0.5f) * 2;
		float dirZ = target.position.z/14;
		
		float lookV;
		if(xoldPos == float.NegativeInfinity)
		{
			lookV = 0;
		}
		else
		{
			// The lead is the target's x speed divided by 25: moving 0.5 units in a 0.02 s frame
			// is 25 units per second, so posX leads the target by 1 unit.
			lookV = (target.position.x - xoldPos) / Time.deltaTime / 25;
		}
		xoldPos = target.position.x;
		oldTime = Time.time;
		float posX = target.position.x + lookV;
		// speedTT carries SmoothDamp's velocity from frame to frame, and 0.5 s is roughly how long
		// it takes to reach the goal.
		float smoothed = Mathf.SmoothDamp( transform.position.x, posX, ref speedTT, 0.5f );
		
		transform.position = new Vector3(smoothed, 55f + Mathf.Abs(dirX * 3) + _zoomValue.x, target.position.z);
		
		shakeForce -= shakeForce / 2;
		
		transform.rotation = Quaternion.Euler(90F + target.position.z*angleMUL, 0, -((dirX + 1) * Mathf.Sin(Time.time) + 0.25f)*0.2f + dirZ);
		if (_zoomTarget.y > 0)
		{
			// The blend factor grows with _zoomTime, so the easing speeds up the longer it runs,
			// and the y>0 check keeps the division valid.
			_zoomValue = Vector2.Lerp(_zoomValue, _zoomTarget, _zoomTime / _zoomTarget.y * Time.deltaTime);
			_zoomTime += Time.deltaTime;
		}
	}
}
