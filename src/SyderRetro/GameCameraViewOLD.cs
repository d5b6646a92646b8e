/*
 * Drives the main camera each frame so it scrolls sideways in the ship's heading and follows the
 * ship's depth, with random shake and a slow sway in rotation. Create builds a GameCameraView and
 * attaches it to the main camera's child named Collider through a ColliderScript. It registers
 * that view under the CAMERA key and stores it in the static current. Update reads the target
 * ship's position every frame. SetScrollSpeed and SetTempScrollSpeed set the base speed it starts
 * from, and the static shakeForce is halved after each use.
 */
using SyderRetro;
using UnityEngine;
using ApplicationManager = telvaTro.Core.ApplicationManager;

namespace SyderRetro
{
public class GameCameraViewOLD : ICollidable, ISyderRetroView, telvaTro.Services.IService
{
	/// <summary>
	/// Create removes any entry under this key before adding, so a second Create replaces the
	/// registered camera.
	/// </summary>
	public static string SERVICE_NAME = "CAMERA";
	protected const float DEFAULT_SCROLL_SPEED = 10;
	public static GameCameraView current;
	/// <summary>
	/// UpdateOLD1 divides ship z by this to tilt the camera; Update uses a literal 2 instead.
	/// </summary>
	private static float CAMERA_ROTATION_VERTICAL_ATTENUATOR = 3;
	/// <summary>
	/// Scales Time.time before cos and sin in UpdateOLD1, so its sway repeats about every 12.6
	/// seconds (2π / 0.5).
	/// </summary>
	private static float CAMERA_OSCILLATION_FREQ_MULTIPLIER = 0.5f;
	/// <summary>
	/// Amplitude of the sway on the y rotation in UpdateOLD1.
	/// </summary>
	private static float CAMERA_OSCILLATION_MODULE_MULTIPLIER_Y = 0.6f;
	/// <summary>
	/// Amplitude of the sway on the z rotation in UpdateOLD1.
	/// </summary>
	private static float CAMERA_OSCILLATION_MODULE_MULTIPLIER_Z = 0.3f;
	/// <summary>
	/// Ship z is divided by this to offset yaw and roll; Update uses the same value as a literal.
	/// </summary>
	private static float CAMERA_OSCILLATION_DELTA_BY_SHIP_Z_ATTENUATOR = 14f;
	
	public static GameCameraView Create(PlayerViewShip targetPlayerShip)
	{
		GameCameraView view = new GameCameraView();
		view.camera = Camera.main;
		view.targetPlayerShip = targetPlayerShip;
		//Create a collider for the camera such that we can check for stage scroll update
		Camera.main.transform.FindChild("Collider").gameObject.AddComponent<ColliderScript>().collidable = view;
		
		ApplicationManager.Services.Remove(SERVICE_NAME);
		ApplicationManager.Services.Add(SERVICE_NAME, view);
		
		current = view;
		return view;
	}
	
	/// <summary>
	/// Shared by all instances and adds a random z offset of up to plus or minus its value; halved
	/// every unpaused frame, so 4 becomes 2, then 1, then 0.5.
	/// </summary>
	public static float shakeForce;
	
	protected Camera _camera;
	protected PlayerViewShip _targetPlayerShip;
	protected float _hShiftSpeed;
	/// <summary>
	/// Base sideways speed in world units per second. SetTempScrollSpeed changes only this field,
	/// while _lastScrollSpeed keeps the value from the last SetScrollSpeed.
	/// </summary>
	protected float _scrollSpeed = DEFAULT_SCROLL_SPEED;
	protected float _lastScrollSpeed = DEFAULT_SCROLL_SPEED;
	protected int _lastDir = 1;
	protected string _collisionTag = "Camera";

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

	/// <summary>
	/// Extra speed that grows by 1 per frame, up to 20, while the ship sits near the leading edge
	/// of the target window. It drops to 0 once the ship leaves that band.
	/// </summary>
	public float overspeed;
	
	public virtual void Update()
	{
		// While paused, the camera, overspeed and shakeForce all stay frozen.
		if(SyderRetroGame.current.paused)
			return;
		
		if(_targetPlayerShip.shipGameObject == null)
		{
			return;
		}
		
		float scrollSpeed = this.scrollSpeed;
		
		// The pixel position is tested against targetWindow; the viewport position (0 to 1) drives
		// height and sway.
		Vector2 worldTarget = Camera.main.WorldToScreenPoint(_targetPlayerShip.shipGameObject.transform.position);
		Vector2 worldTargetVp = Camera.main.WorldToViewportPoint(_targetPlayerShip.shipGameObject.transform.position);

		// Overspeed is only updated while scrolling forward; at zero or negative speed it keeps
		// its last value without being added.
		if(scrollSpeed > 0)
		{
			// Heading right, the leading edge is targetWindow.y. With y = 800 and the ship at x =
			// 750, 750 > 740, so after 5 frames a base speed of 10 becomes 15.
			if(_targetPlayerShip.horizontalDirection > 0)
			{
				if(worldTarget.x > UserShipMover.current.targetWindow.y - 60)
				{
					if(overspeed < 20)
						overspeed += 1;
					scrollSpeed += overspeed;
				}
				else
				{
					overspeed	= 0;
				}
			}
			else
			{
				// Heading left mirrors the test, using 60 pixels inside targetWindow.x.
				if(worldTarget.x < UserShipMover.current.targetWindow.x + 60)
				{
					if(overspeed < 20)
						overspeed += 1;
					scrollSpeed += overspeed;
				}
				else
				{
					overspeed	= 0;
				}
			}
		}
		
		// Maps viewport x from 0..1 to -1..1: centre is 0 and the edges are plus or minus 1.
		float worldXVp = (worldTargetVp.x - 0.5f) * 2f;
		float _shipDeltaZ = _targetPlayerShip.shipGameObject.transform.position.z / 14f;
		
		// x advances by speed times direction times deltaTime. Height is 55, raised by up to 3 as
		// the ship nears either edge. z tracks ship z times 1.05, plus 2.5 and the shake.
		this.camera.transform.position = new Vector3
			(
				this.camera.transform.position.x + scrollSpeed * _targetPlayerShip.horizontalDirection * Time.deltaTime
				, 55 + Mathf.Abs(worldXVp * 3f)
				, (_targetPlayerShip.shipGameObject.transform.position.z * 1.05f) + 2.5f + (Random.Range(-1f, 1f) * shakeForce)
			)
			;

		shakeForce -= shakeForce / 2f;

		// Pitch is 90 (straight down) plus ship z / 2. Yaw and roll sway with cos and sin of
		// Time.time, scaled by worldXVp + 1, so at the left edge (-1) only the 0.25 term remains.
		this.camera.transform.rotation = Quaternion.Euler(
				90f + _targetPlayerShip.shipGameObject.transform.position.z / 2f
				, 0f + (((worldXVp + 1f) * Mathf.Cos(Time.time)) + 0.25f) * 1f - _shipDeltaZ
				, 0f - (((worldXVp + 1f) * Mathf.Sin(Time.time)) + 0.25f) * 0.5f + _shipDeltaZ
				)
				;

	}

	/// <summary>
	/// Alternative per-frame update. It scales the scroll speed by how far the ship has moved
	/// across the screen toward its heading, and uses the named constants for tilt and sway.
	/// </summary>
	public virtual void UpdateOLD1()
	{
		if(SyderRetroGame.current.paused)
			return;
		
		if(_targetPlayerShip.shipGameObject == null)
		{
			return;
		}
		
		Vector2 worldTarget = Camera.main.WorldToScreenPoint(_targetPlayerShip.shipGameObject.transform.position);
		Vector2 worldTargetVp = Camera.main.WorldToViewportPoint(_targetPlayerShip.shipGameObject.transform.position);
		
		float windowSize = Mathf.Clamp(worldTarget.x, 5, Screen.width - 10);
		// Heading left measures from the right edge, so the value grows as the ship moves toward
		// its heading. On a 1000 px screen, heading right at x = 600 gives 0.6, or speed 6 at base
		// 10.
		float windowNorm = _targetPlayerShip.horizontalDirection > 0 ? windowSize : Screen.width - windowSize;
		windowNorm = windowNorm / Screen.width;
		
		float clampedVal = Mathf.Clamp(windowNorm, -0.01f, 1f);
		float scrollSpeed = clampedVal * _scrollSpeed;
		
		float worldXVp = (worldTargetVp.x - 0.5f) * 2f;

		float horizontalSpeed = _targetPlayerShip.horizontalDirection * scrollSpeed * Time.deltaTime;
		// Scrolling stops while the ship lags behind: viewport x below 0.2 when heading right, or
		// above 0.7 when heading left, using the direction of PlayerViewShip.current.
		if (PlayerViewShip.current.horizontalDirection > 0 && worldTargetVp.x - 0.5f < -0.3f)
			horizontalSpeed = 0;
		if (PlayerViewShip.current.horizontalDirection < 0 && worldTargetVp.x - 0.5f > 0.2f)
			horizontalSpeed = 0;
		
		this.camera.transform.position = new Vector3
			(
				this.camera.transform.position.x + horizontalSpeed
				, 55 + Mathf.Abs(worldXVp * 3f)
				, (_targetPlayerShip.shipGameObject.transform.position.z * 1.05f) + 2.5f + (Random.Range(-1f, 1f) * shakeForce)
			)
			;

		shakeForce -= shakeForce / 2f;
		
		float _shipDeltaZ = _targetPlayerShip.shipGameObject.transform.position.z / CAMERA_OSCILLATION_DELTA_BY_SHIP_Z_ATTENUATOR;
		float timeFreqOscillation = Time.time * CAMERA_OSCILLATION_FREQ_MULTIPLIER;
		
		this.camera.transform.rotation = Quaternion.Euler(
				90f + _targetPlayerShip.shipGameObject.transform.position.z / CAMERA_ROTATION_VERTICAL_ATTENUATOR
				, 0f + (((worldXVp + 1f) * Mathf.Cos(timeFreqOscillation)) + 0.25f) * CAMERA_OSCILLATION_MODULE_MULTIPLIER_Y - _shipDeltaZ
				, 0f - (((worldXVp + 1f) * Mathf.Sin(timeFreqOscillation)) + 0.25f) * CAMERA_OSCILLATION_MODULE_MULTIPLIER_Z + _shipDeltaZ
				)
				;
		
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
	
	/// <summary>
	/// Parses with ScriptUtils.float_Parse and sets both the current and the remembered speed.
	/// </summary>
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
	
}
}
