/*
 * Eases the main camera toward a point ahead of the ship rather than scrolling at a set speed,
 * adding sway, shake and a script-driven zoom. Create builds this class, wires it to the main
 * camera's Collider child, registers it under CAMERA and stores it in current. Update computes a
 * target from the ship position plus a lead taken from the mover's speed vector. It lerps part of
 * the way there, sets a swaying rotation, and advances any zoom started by SetZoom.
 */
using SyderRetro;
using UnityEngine;
using ApplicationManager = telvaTro.Core.ApplicationManager;

namespace SyderRetro
{
public class GameCameraViewSelveza : ICollidable, ISyderRetroView, telvaTro.Services.IService
{
	public static string SERVICE_NAME = "CAMERA";
	protected const float DEFAULT_SCROLL_SPEED = 10;
	/// <summary>
	/// Lerp fraction is 0.3 × deltaTime, so at 60 fps the camera covers about 0.5% of the remaining
	/// distance each frame.
	/// </summary>
	private static float CAMERA_SPEED_TO_TARGET = 0.3f;
	/// <summary>
	/// Multiplies the mover's SpeedVector.x to place the target ahead of the ship.
	/// </summary>
	private static float CAMERA_HORIZONTAL_OFFSET_BY_SPEED = 50f;
	
	public static GameCameraViewSelveza current;
	
	public static GameCameraViewSelveza Create(PlayerViewShip targetPlayerShip)
	{
		GameCameraViewSelveza view = new GameCameraViewSelveza();
		view.camera = Camera.main;
		view.targetPlayerShip = targetPlayerShip;
		//Create a collider for the camera such that we can check for stage scroll update
		Camera.main.transform.FindChild("Collider").gameObject.AddComponent<ColliderScript>().collidable = view;
		
		ApplicationManager.Services.Remove(SERVICE_NAME);
		ApplicationManager.Services.Add(SERVICE_NAME, view);
		
		current = view;
		return view;
	}
	
	public static float shakeForce;
	
	protected Camera _camera;
	protected PlayerViewShip _targetPlayerShip;
	protected float _hShiftSpeed;
	protected float _scrollSpeed = DEFAULT_SCROLL_SPEED;
	protected float _lastScrollSpeed = DEFAULT_SCROLL_SPEED;
	protected int _lastDir = 1;
	/// <summary>
	/// Current zoom offset; its x is added to the camera height.
	/// </summary>
	public Vector2 _zoomValue = Vector2.zero;
	public float _zoomTime;
	protected string _collisionTag = "Camera";
	/// <summary>
	/// x is the zoom offset to reach and y the duration from SetZoom. It stays zero until SetZoom
	/// runs, and no zoom advances while y is 0 or less.
	/// </summary>
	protected Vector2 _zoomTarget = Vector2.zero;


	public Camera camera
	{
		get
		{
			return _camera;
		}
		set
		{
			_camera = value;
		}
	}

	

	public PlayerViewShip targetPlayerShip
	{
		get
		{
			return _targetPlayerShip;
		}
		set
		{
			_targetPlayerShip = value;
		}
	}
	
	public float scrollSpeed
	{
		get
		{
			return _scrollSpeed;
		}
	}
	public float lastScrollSpeed
	{
		get
		{
			return _lastScrollSpeed;
		}
	}
	
	public virtual void Initialize()
	{
	}

	public float overspeed;
	
	public virtual void Update()
	{
		if(SyderRetroGame.current.paused)
			return;
		
		if(_targetPlayerShip.shipGameObject == null)
		{
			return;
		}

		Vector3 shipPosition = _targetPlayerShip.shipGameObject.transform.position;
		Vector2 worldTargetVp = Camera.main.WorldToViewportPoint(shipPosition);
		float worldXVp = (worldTargetVp.x - 0.5f) * 2f;
		float _shipDeltaZ = _targetPlayerShip.shipGameObject.transform.position.z / 14f;

		// x leads the ship by its speed times 50. Height is 55 plus the edge lift plus the zoom. z
		// is ship z times 1.5 plus 2.5 and the shake, clamped to -34..41.
		Vector3 posTarget = new Vector3
			(
				shipPosition.x + _targetPlayerShip.GetCurrentMover().SpeedVector.x * CAMERA_HORIZONTAL_OFFSET_BY_SPEED
				, 55 + Mathf.Abs(worldXVp * 3f) + _zoomValue.x
				, Mathf.Clamp(shipPosition.z * 1.5f + 2.5f + (UnityEngine.Random.Range(-1f, 1f) * shakeForce), -34, 41)
			)
			;
		this.camera.transform.position = Vector3.Lerp(this.camera.transform.position, posTarget, CAMERA_SPEED_TO_TARGET*Time.deltaTime);

		shakeForce -= shakeForce / 2f;

		this.camera.transform.rotation = Quaternion.Euler(
				90f + _targetPlayerShip.shipGameObject.transform.position.z / 2f
				, 0f + (((worldXVp + 1f) * Mathf.Cos(Time.time)) + 0.25f) * 1f - _shipDeltaZ
				, 0f - (((worldXVp + 1f) * Mathf.Sin(Time.time)) + 0.25f) * 0.5f + _shipDeltaZ
				)
				;

		if (_zoomTarget.y > 0)
		{
			// The fraction grows with elapsed time: with duration 2 and 1 s elapsed at 60 fps it
			// is 0.5 / 60, about 0.008 per frame. Vector2.Lerp clamps it at 1.
			_zoomValue = Vector2.Lerp(_zoomValue, _zoomTarget, _zoomTime/_zoomTarget.y*Time.deltaTime);
			_zoomTime += Time.deltaTime;
		}
	}

	public void Destroy()
	{
		
	}
	
	public string collisionTag
	{
		get
		{
			return _collisionTag;
		}
		set
		{
			_collisionTag = value;
		}
	}
	
	public void OnCollisionEnter(ICollidable otherCollidable)
	{}
	public void OnCollisionStay(ICollidable otherCollidable)
	{}
	public void OnCollisionExit(ICollidable otherCollidable)
	{}
	public void OnCollisionEnterFriend(ICollidable otherCollisable)
	{}
	public void OnCollisionStayFriend(ICollidable otherCollidable)
	{}
	
	public void SetScrollSpeed(string val)
	{
		float speed = telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		_scrollSpeed = speed;
		_lastScrollSpeed = speed;
	}
	
	public void SetTempScrollSpeed(string val)
	{
		_scrollSpeed = telvaTro.XMLScript.ScriptUtils.float_Parse(val);
	}

	/// <summary>
	/// Negative values are scaled by 30 and positive by 100, so "-1" lowers the height by 30 and
	/// "0.5" raises it by 50. Resetting _zoomTime restarts the ramp.
	/// </summary>
	public void SetZoom(string val, string time)
	{
		float zoomVal = telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		if (zoomVal < 0)
			zoomVal *= 30;
		else 
			zoomVal *= 100;
		_zoomTarget = new Vector2(zoomVal, telvaTro.XMLScript.ScriptUtils.float_Parse(time));
		_zoomTime = 0;
	}
	
}
}
