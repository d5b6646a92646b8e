/*
 * Moves the main camera sideways at a speed that depends on where the ship sits on screen relative
 * to its heading. Height is fixed at 215 and the camera follows ship depth only slightly. Create
 * builds a GameCameraView, hooks it to the main camera's Collider child and registers it under
 * CAMERA, without setting a static current. Update raises and then halves the shared shakeForce.
 */
using SyderRetro;
using UnityEngine;
using ApplicationManager = telvaTro.Core.ApplicationManager;

namespace SyderRetro
{
public class GameCameraViewOLDER : ICollidable, ISyderRetroView, telvaTro.Services.IService
{
	public static string SERVICE_NAME = "CAMERA";
	protected const float DEFAULT_SCROLL_SPEED = 60;
	
	public static GameCameraView Create(PlayerViewShip targetPlayerShip)
	{
		GameCameraView view = new GameCameraView();
		view.camera = Camera.main;
		view.targetPlayerShip = targetPlayerShip;
		//Create a collider for the camera such that we can check for stage scroll update
		Camera.main.transform.FindChild("Collider").gameObject.AddComponent<ColliderScript>().collidable = view;
		
		ApplicationManager.Services.Remove(SERVICE_NAME);
		ApplicationManager.Services.Add(SERVICE_NAME, view);
		
		return view;
	}
	
	public static float shakeForce;
	protected Camera _camera;
	protected PlayerViewShip _targetPlayerShip;
	protected float _hShiftSpeed;
	protected float _scrollSpeed = DEFAULT_SCROLL_SPEED;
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
	
	public virtual void Initialize()
	{

	}
	
	public virtual void Update()
	{
		if(SyderRetroGame.current.paused)
			return;
		
		if(_targetPlayerShip.shipGameObject == null)
		{
			return;
		}
		
		Vector2 worldTarget = Camera.main.WorldToScreenPoint(_targetPlayerShip.shipGameObject.transform.position);
		
		// On a 1000 px screen heading right with the ship at x = 500, 0.5 - 0.3 = 0.2 clamps to
		// 0.1, giving speed 6. At x = 200 the result is -0.1, so the camera moves back at -6
		// against the heading.
		float windowSize = Mathf.Clamp(worldTarget.x, 5, Screen.width - 10);
		float windowNorm = _targetPlayerShip.horizontalDirection > 0 ? windowSize : Screen.width - windowSize;
		windowNorm = windowNorm / Screen.width;
		windowNorm = windowNorm - 0.3f;
		float clampedVal = Mathf.Clamp(windowNorm, -1f, 0.1f);
		float scrollSpeed = clampedVal * _scrollSpeed;
		
		// Past 0.4 (x beyond 700 of 1000 heading right) speed is boosted. With ship speed 5,
		// windowNorm 0.5 and base 60, the clamped 6 is multiplied by 1.5 + 0.1 × 60 × 1 = 7.5,
		// giving 45.
		if (windowNorm > 0.4f)
		{
			float speedFactor = _targetPlayerShip.logic.speed / 5.0f;
			scrollSpeed *= (1.5f + ((windowNorm - 0.4f) * _scrollSpeed * speedFactor));
			// Together with the halving below, each boosted frame maps s to 0.55s + 0.005, which
			// settles near 0.011.
			shakeForce += (shakeForce + 0.1f) / 10f;
		}
		
		// Height is fixed at 215; z follows ship z times 0.01, plus 2.5 and the shake.
		this.camera.transform.position = new Vector3
			(
				this.camera.transform.position.x + _targetPlayerShip.horizontalDirection * scrollSpeed * Time.deltaTime
				, 215
				, (_targetPlayerShip.shipGameObject.transform.position.z * 0.01f) + 2.5f + (Random.Range(-1f, 1f) * shakeForce)
			)
			;

		shakeForce -= shakeForce / 2f;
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
		// Sets only _scrollSpeed; this class keeps no remembered speed.
		_scrollSpeed = telvaTro.XMLScript.ScriptUtils.float_Parse(val);
	}
}
}
