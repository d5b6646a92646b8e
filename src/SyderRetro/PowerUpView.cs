/*
 * Represents a power-up in the scene as both a process and a collidable. CreateFromLogic binds the
 * view to a logic object. Initialize then loads the prefab, places it ahead of the camera,
 * attaches a ColliderScript pointing back here, adds an optional spawn effect and starts the
 * process. Each update pulls the power-up toward the player ship when it is close enough. For
 * timed power-ups, it spawns an explosion when the life runs out and destroys the logic, which
 * stops the process through the destroy handler.
 */
using telvaTro.Processes;
using UnityEngine;

namespace SyderRetro
{
	public class PowerUpView : ICollidable, ISyderRetroView, IProcess {
	// Properties
		protected PowerUpLogic		_logic;
		public GameObject			_powerUpGO;
		protected float				_timeLife;
		/// <summary>
		/// ColliderScript compares this tag with the other collidable's tag, and equal tags are
		/// treated as friends.
		/// </summary>
		protected string			_collisionTag = "PowerUp";
	
	// ctor
		public static PowerUpView CreateFromLogic(PowerUpLogic poweruplogic)
		{
			PowerUpView view = new PowerUpView ();
			view.logic = poweruplogic;
			return view;
		}
	
		public bool ignorePause {
			get { return false; }
		}
		
		public PowerUpLogic logic {
			get { return _logic; }
			// Each set subscribes hLogicDestroyed to the new logic's OnDestroy, which is how the
			// view learns to stop.
			set {
				_logic = value; 
				_logic.OnDestroy += hLogicDestroyed;
			}
		}
		
		public string collisionTag {
			get { return _collisionTag; }
			set { _collisionTag = value; }
		}

		public void OnCollisionEnter(ICollidable otherCollidable)
		{
		}

		public void OnCollisionStay(ICollidable otherCollidable)
		{
		}

		public void OnCollisionExit(ICollidable otherCollidable)
		{
		}
		
		public void OnCollisionStayFriend(ICollidable otherCollidable)
		{
		}
		
		public void OnCollisionEnterFriend(ICollidable otherCollidable)
		{
		}
		
		public void Initialize()
		{
			string prefabName = logic.def.prefabName;

			// Get prefab
			_powerUpGO = ResourcesManager.Self.LoadViewPowerUpPreafab(prefabName);

			// Set initial parms
			_powerUpGO.transform.position = new Vector3( Camera.main.transform.position.x + 10, 0, 0);
			// The ColliderScript lets trigger events on the prefab reach this view and lets other
			// collidables find it.
			_powerUpGO.AddComponent<ColliderScript>().collidable = this;
			
			//Create GFX Spawn and add to _powerUpGO as child
			if( !string.IsNullOrEmpty(logic.def.SpawnGfx) ){
				GameObject gfxGO = ResourcesManager.Self.LoadCommonPreafab( logic.def.SpawnGfx );
				if(gfxGO != null){
					gfxGO.transform.parent = _powerUpGO.transform;
					// The spawn effect is parented at the power-up's origin so that it moves with
					// it.
					gfxGO.transform.localPosition = Vector3.zero;
				}
			}
			
			ApplicationManager.Run( this );
		}

		public void Update() 
		{
			if ((PlayerViewShip.current == null) || (PlayerViewShip.current.shipGameObject == null))
				return;
			float distToLeader = (Vector3.Distance(_powerUpGO.transform.position, PlayerViewShip.current.shipGameObject.transform.position));
			
			// Follows only while the player is nearer than followDistance. Each frame the power-up
			// moves 0.6 times deltaTime of the remaining gap, about 1% per frame at 60 fps.
			if(logic.def.followDistance > distToLeader){
				Vector3 v3PosCPU =  _powerUpGO.transform.position;
				Vector3 v3Dest =  PlayerViewShip.current.shipGameObject.transform.position;
				_powerUpGO.transform.position = Vector3.Lerp(v3PosCPU, v3Dest, 0.6f * Time.deltaTime);
			}
			
			//Create Explotion Gfx and Destroy gameobject
			if(logic.def.hasDuration){
				// Life time is counted only while the update runs. The explosion is placed at the
				// current position before the logic is destroyed.
				_timeLife += Time.deltaTime;
				if(_timeLife > logic.def.Duration){
					//Explotion gfx
					GameObject explotionGO = ResourcesManager.Self.LoadCommonPreafab( logic.def.ExplosionGfx );
					if(explotionGO != null){
						explotionGO.transform.position = _powerUpGO.transform.position;
					}
					//Destroy gameobject
					_logic.Destroy();
				}
			}
		}

		public void hLogicDestroyed()
		{
			// Stops this process when its logic is destroyed. Destroy removes the game object.
			ApplicationManager.Stop(this);
		}
		
		public void Destroy()
		{
			// Remove GameObject
			UnityEngine.GameObject.Destroy(_powerUpGO);
			
		}
	}
}
