/*
 * Follows a primary target from a fixed angle, zooming out when the target or observed transforms
 * come near the screen edge and easing back toward the default height otherwise. Each LateUpdate,
 * myZoomCorr scores viewport positions and sets the speed cap as a side effect. zoom turns the
 * score into a height offset, and SmoothDamp eases height and position toward the result.
 * Mouse-wheel input feeds the same zoom offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SyderCameraBehaviour : MonoBehaviour {
	
	public bool ________CAMERA________;
	public Transform primaryTarget;
	private Transform[] Targets;
	private List<Transform> observedTransforms;
	
	public float currToDesPosTime;
	private float currToDesPosTimeTmp;
	public float defaultMaxSpeed;
	public float turboSpeed;
	public float defaultToTurboTime;
	public float safeBorder01;
	private float sforaX;
	private float sforaY;
	private Vector3 desiredPosition;
	private Vector3 currentFullCameraTarget;
	private Vector3 desiredFullCameraTarget;
	public Vector3 defaultCameraEulerAngles;
	private Vector3 currentCameraVelocity;
	private float actualMaxSpeed;
	private float desiredMaxSpeed;
	public float currToDesYPosTime;
	private float currentMaxV;
	private float currentYVel;
	public float defaultYSpeed;
	public float defaultHeight;
	public float YZoomStep;
	private float currentH;
	private float desiredHeight;
	public float minHeight;
	public float maxHeight;
	private Vector2 playerPos;
	private bool turbo = false;
	public float moveableTargetRange;

	public float maxBascula01;
	public float cameraSpeedVsBascula;
	public float basculaSmoothTime;
	public Vector3 basculaZVector;
	public Vector3 basculaXVector;
	
	private float basculaZ;
	private float desiredBasculaZ;
	private float basculaX;
	private float desiredBasculaX;
	private float bascVZ;
	private float bascVX;
	
	private Camera myCamera;
	private float clampedZoom;
	
	private int oldObsCount;
	private float spawnedEnemyTime;
	private float elapsedSpawned;
	private float zoomOffset;
	
	void Start () {
		actualMaxSpeed = defaultMaxSpeed;
		desiredMaxSpeed = actualMaxSpeed;
		myCamera = Camera.main;
		clampedZoom = -1000;
		observedTransforms = new List<Transform>();
		currToDesPosTimeTmp = currToDesPosTime;
	}

	/// <summary>
	/// Returns a correction above 1 when a viewport point is within safeBorder01 of an edge. It
	/// returns -1 when the point is inside and the camera is above its default height, and 0
	/// otherwise. With safeBorder01 at 0.1, y values of 0.05 and 0.95 both give 1.05. The vertical
	/// test wins when both axes are near an edge.
	/// </summary>
	public	float myZoomCorr(Vector2 _ptScPos) {
		float corr = 0;
		if((_ptScPos.y<=safeBorder01) || (_ptScPos.y>=1-safeBorder01)) {
			if(_ptScPos.y<0.5f) {
				sforaY = 1 + safeBorder01 - _ptScPos.y;
			} else {
				sforaY = 1 + Mathf.Abs(1 - _ptScPos.y - safeBorder01);
			}
			turbo = true;
			desiredMaxSpeed = turboSpeed;
			corr = sforaY;
		} else if((_ptScPos.x<=safeBorder01) || (_ptScPos.x>=1-safeBorder01)) {
			if(_ptScPos.x<0.5f) {
				sforaX = 1 + safeBorder01 - _ptScPos.x;
			} else {
				sforaX = 1 + Mathf.Abs(1 - _ptScPos.x - safeBorder01);
			}
			turbo = true;
			desiredMaxSpeed = turboSpeed;
			corr = sforaX;
		} else {
			if(desiredHeight>defaultHeight) {
				corr = -1;
			}
			turbo = false;
			desiredMaxSpeed = defaultMaxSpeed;
			sforaX = 0;
			sforaY = 0;
		}
		return corr;
	}
	
	void LateUpdate () {
		if(primaryTarget == null)
			return;
		
		float wheel = Input.GetAxis ("Mouse ScrollWheel");
		if(wheel != 0) {
			SyderCameraBehaviour myCam = Camera.main.GetComponent<SyderCameraBehaviour>();
			myCam.zoom (wheel);
		}
		
		playerPos = myCamera.WorldToViewportPoint(primaryTarget.position);
		// Each myZoomCorr call overwrites turbo and desiredMaxSpeed, so the last point scored
		// decides this frame's speed cap.
		float currZ = myZoomCorr (myCamera.WorldToViewportPoint(primaryTarget.position));
		float targetsZ = 0;
		foreach(Transform myTr in observedTransforms) {
			if(myTr!=null)
				targetsZ += myZoomCorr (myCamera.WorldToViewportPoint(myTr.position));
		}
		if(observedTransforms.Count > 0)
			targetsZ /= observedTransforms.Count;
		// Observed targets weigh three times as much as the primary target. For example, currZ of
		// 1.05 with an average of 0 gives 0.525 * deltaTime.
		zoom (0.5f * Time.deltaTime * (currZ + targetsZ*3));
		if(actualMaxSpeed != desiredMaxSpeed) {
			actualMaxSpeed = desiredMaxSpeed;
		}
		
		myCamera.transform.eulerAngles = defaultCameraEulerAngles;
		// zoom compares against desiredHeight from the previous frame, so zoomOffset can pass a
		// limit by one step. currentH is clamped below regardless.
		desiredHeight = defaultHeight + zoomOffset;
		currentH = Mathf.SmoothDamp(currentH, desiredHeight, ref currentYVel, currToDesYPosTime, defaultYSpeed);
		currentH = Mathf.Clamp(currentH, minHeight, maxHeight);
		Quaternion rotation = Quaternion.Euler(defaultCameraEulerAngles.x, defaultCameraEulerAngles.y, 0);

		currentFullCameraTarget = primaryTarget.position;
		// The camera sits currentH behind the target along the view direction, led by 1.2 times
		// the target's velocity. The target needs a Rigidbody.
		desiredPosition = rotation * new Vector3(0.0f, 0.0f, -currentH) + currentFullCameraTarget + primaryTarget.rigidbody.velocity*1.2f;
		transform.rotation = rotation;
		transform.position = Vector3.SmoothDamp(transform.position, desiredPosition, ref currentCameraVelocity, currToDesPosTimeTmp, actualMaxSpeed);
	}
	
	public void zoom(float _zoom) {
		if(_zoom<0) {
			if(desiredHeight > minHeight)
				zoomOffset += _zoom*YZoomStep;
		}
		if(_zoom>0) {
			if(desiredHeight < maxHeight)
				zoomOffset += _zoom*YZoomStep;
		}
	}
	
	/// <summary>
	/// Wraps by at most one turn and then clamps, so 370 gives 10, but 800 gives 440 before
	/// clamping.
	/// </summary>
	private float ClampAngle (float angle, float min, float max) {
		if(angle < -360)
			angle += 360;
		if(angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
			
	}
}
