/*
 * Drives one ship's weapon. On Initialize it binds to the owner ship, creates a BulletShooterView
 * for each shooter def whose child transform exists, and hands itself to ApplicationManager.Run.
 * Player weapons update their shooters every frame, while enemy weapons do so only when Fire is
 * called and CheckFire's range and on-screen conditions pass. Targeting picks the closest eligible
 * ship, or the player, and wraps it in a WeaponTarget; an empty target has zero distance.
 * Subclasses override Fire to place and aim the bullets their shooters produce.
 */
using UnityEngine;
using System.Collections.Generic;
using telvaTro.Processes;

namespace SyderRetro {
	public class WeaponView : Process, ISyderRetroView {
		public WeaponDef def;
		public WeaponLogic_Base logic;
		/// <summary>
		/// Initialize casts this to GenericViewShip and destroys the weapon if the result is null.
		/// </summary>
		public IWeaponable owner;
		
		/// <summary>
		/// The cached target, which CheckFire refreshes only when its game object is gone.
		/// </summary>
		public WeaponTarget currentTarget = WeaponTarget.NULL;
		
		protected List<BulletShooterView> _bulletShooters = new List<BulletShooterView>();
		protected GenericViewShip _genericShip;
		
		public GenericViewShip ownerShip{ get { return this._genericShip; } }
		
		public bool alreadyPlayedSound = false;
		
		/// <summary>
		/// Time added up in UpdateBulletShooter. It is not reset in this class, so once it passes
		/// the owner's shooterDelay the shooters update on every call.
		/// </summary>
		protected float _delay = 0;
		
		/// <summary>
		/// Set once the owner is first seen on screen; after that, frame time is added to the count
		/// below until it reaches def.fireCheck.ownerAlreadyEnterOnScreen.
		/// </summary>
		protected bool _ownerAlreadyEnterOnScreen = false;
		protected float _ownerAlreadyEnterOnScreenCount = 0;
		protected int _ownerAlreadyEnterOnScreenFrame = -1;
		
		public override void Initialize ()
		{
			_genericShip = (GenericViewShip) this.owner;
			
			if (_genericShip == null){
				this.Destroy();
				return;
			}
			
			if (_genericShip.shipGameObject == null){
				this.Destroy();
				return;
			}
			
			foreach (BulletShooterDef bsDef in def.shooters){
				BulletShooterView bs = new BulletShooterView(bsDef);
				// Shooters whose child path is not found under the ship are dropped, so
				// _bulletShooters can hold fewer entries than def.shooters.
				bs.transform = _genericShip.shipGameObject.transform.Find(bsDef.transformChildPath);
				bs.weaponOwner = this;
				if (bs.transform != null) _bulletShooters.Add(bs);
			}
			
			base.Initialize ();
			
			// The weapon is handed to ApplicationManager.Run only after the shooter list is built.
			ApplicationManager.Run(this);
		}
		
		public override void Update ()
		{
			// Only player weapons update their shooters here; enemy weapons reach
			// UpdateBulletShooter through Fire.
			if (ownerShip is PlayerViewShip){
				this.UpdateBulletShooter();
			}
			
			base.Update ();
		}

		public void UpdateBulletShooter()
		{
			//logic check for shooters
			if (!(ownerShip is PlayerViewShip)){
				// Player weapons skip CheckFire entirely.
				if (!CheckFire()) return;
			}
			
			//delay time
			_delay += Time.deltaTime;
			// With a shooterDelay of 0.5, for example, no shooter updates during the first half
			// second.
			if (_delay < ownerShip.shooterDelay) return;
			
			foreach (BulletShooterView bulletShooter in _bulletShooters){
				bulletShooter.Update();
			}
		}
		
		public override void Destroy ()
		{
			base.Destroy();
		}
		
		public virtual void Fire()
		{
			// This return skips only the shooter update; subclass Fire overrides still go on after
			// base.Fire returns.
			if (!logic.active) return;
			
			// Player weapons are not updated here because Update already does it every frame.
			if (owner is EnemyViewShip){
				this.UpdateBulletShooter();
			}
		}
		
		public bool IsBomb()
		{
			return logic.IsBomb();
		}
		
				
		protected virtual bool CheckFire()
		{
			//check
			if (def.fireCheck != null){
				// A target range of 0 or less turns the target check off.
				if (def.fireCheck.targetRange > 0){
					if (currentTarget.targetGameobject == null){
						// GetTarget already blanks targets that are out of range, so a fresh
						// lookup can come back empty.
						currentTarget = this.GetTarget();
					}
					
					// The empty target GetTarget gives beyond range has no distance, so it is no target.
					if (currentTarget.targetGameobject == null || currentTarget.distance > def.fireCheck.targetRange){
						return false;
					}
				}
				
				//check ownership
				if (def.fireCheck.ownerIsOnScreen){
					if (!ownerShip.IsOnScreen()){
						return false;
					}
				}

				//check ownershop after entered on screen
				if (def.fireCheck.ownerAlreadyEnterOnScreen > 0){
					if (!_ownerAlreadyEnterOnScreen){
						//test NOW
						_ownerAlreadyEnterOnScreen = ownerShip.IsOnScreen();
					 	return false;
					}
					
					// Counted once a frame, however many times the weapon checks in it.
					if (_ownerAlreadyEnterOnScreenFrame != Time.frameCount){
						_ownerAlreadyEnterOnScreenCount += Time.deltaTime;
						_ownerAlreadyEnterOnScreenFrame = Time.frameCount;
					}
					// With a threshold of 2 at 60 fps, about 120 counted frames pass before firing
					// is allowed.
					if (_ownerAlreadyEnterOnScreenCount < def.fireCheck.ownerAlreadyEnterOnScreen)
					{
						return false;
					}
				}
			}
			return true;
		}

		
		protected virtual WeaponTarget GetTarget(){
			WeaponTarget target = WeaponTarget.NULL;
			// Friendly ships aim at enemies; every other owner aims at the player or at a friendly
			// ship.
			if (ownerShip is FriendlyViewShip){
				target = GetEnemyTargetPosition();
			}
			else{
				target = GetPlayerAndFriendAsTargetPosition();
			}
			// The helpers return null when the owner, its ship object or the player is missing.
			if (target == null){
				return WeaponTarget.NULL;
			}
			//check distance
			if (def.fireCheck.targetRange > 0){
				float dist = target.distance;
				if (dist > def.fireCheck.targetRange){
					target = WeaponTarget.NULL;
				}
			}

			return target;
		}
		
		//General target position for player, friendship and enemyds
		public WeaponTarget GetPlayerAndFriendAsTargetPosition()
		{
			if (ownerShip == null) return null;
			if (ownerShip.shipGameObject == null) return null;

			if (PlayerViewShip.current == null) return null;
			
			// If the player's ship object is null, this distance is 0, so no friendly can be
			// closer and the target stays empty.
			WeaponTarget target = new WeaponTarget(ownerShip.shipGameObject, PlayerViewShip.current.shipGameObject);
			GameObject closestGameObject = null;
			// A friendly closer than the player is aimed at instead.
			float closestDistance = target.distance;
			
			
			// Only FriendlyViewShip entries from this list can replace the player as the target.
			List<GenericViewShip> shipsList = LevelView.current.GetAllEnemyViewShips();
			foreach (GenericViewShip ship in shipsList){
				//Criteria
				if (ship == ownerShip){
					continue;
				}
				//Is enemy
				if (ship.logic.Parent == ownerShip.logic.Parent){
					continue;
				}
				//No game object
				if (ship.shipGameObject == null){
					continue;
				}
				//Ignore ships?
				if (ship.logic.shipDef.ignore){
					continue;
				}
				//Not targetable
				if (!ship.logic.shipDef.Targetable){
					continue;
				}
				//EnemyEyeship x EnemyWatcherShip
				if (ship is FriendlyViewShip){
						
						float d = (ship.shipGameObject.transform.position-this.ownerShip.shipGameObject.transform.position).magnitude;
						if (d < closestDistance){
							closestDistance = d;
							closestGameObject = ship.shipGameObject;
						}
				}
			}
			if (closestGameObject != null){
				target = new WeaponTarget(ownerShip.shipGameObject, closestGameObject);
			}
			return target;
		}
		
		//General target position for enemyds
		public WeaponTarget GetEnemyTargetPosition()
		{
			if (ownerShip == null) return null;
			if (ownerShip.shipGameObject == null) return null;

			GameObject closestGameObject = null;
			
			
			List<GenericViewShip> shipsList = LevelView.current.GetAllEnemyViewShips();
			// Comparing squared distances keeps the same ordering without taking a square root.
			float min = float.MaxValue;
			foreach (GenericViewShip ship in shipsList){
				//Criteria
				if (ship == ownerShip){
					continue;
				}
				//Is enemy
				if (ship.logic.Parent == ownerShip.logic.Parent){
					continue;
				}
				//No game object
				if (ship.shipGameObject == null){
					continue;
				}
				//Ignore ships?
				if (ship.logic.shipDef.ignore){
					continue;
				}
				//EnemyEyeship x player
				if (ship is FriendlyViewShip){
					continue;
				}
				//Not targetable
				if (!ship.logic.shipDef.Targetable){
					continue;
				}
				float d = (ship.shipGameObject.transform.position-this.ownerShip.shipGameObject.transform.position).sqrMagnitude;
				if (d < min){
					min = d;
					closestGameObject = ship.shipGameObject;
				}
			}
			
			// If no ship qualifies, closestGameObject stays null and the returned target has zero
			// distance, which CheckFire treats as no target.
			return new WeaponTarget(ownerShip.shipGameObject, closestGameObject);
		}
	}
	
	public class WeaponTarget{
		public GameObject sourceGameobject;
		public GameObject targetGameobject;
		
		public WeaponTarget(GameObject sourceGameObject, GameObject targetGameObject)
		{
			//no source, no target
			if (sourceGameObject == null) {
				return;
			}
			//target=null
			this.sourceGameobject = sourceGameObject;
			this.targetGameobject = targetGameObject;
		}
		
		public static WeaponTarget NULL = new WeaponTarget(null,null);
		
		public Vector3 deltaVector {
			get{
				if (targetGameobject == null || sourceGameobject == null) return Vector3.zero;
				// The vector points from the target to the source, so callers that aim at the
				// target negate it.
				return sourceGameobject.transform.position - targetGameobject.transform.position;
			}
		}
		
		public float distance  {
			get{
				// The distance is zero when either object is missing.
				return deltaVector.magnitude;
			}
		}
		
		public Vector3 position  {
			get{
				if (targetGameobject != null){
					return targetGameobject.transform.position;
				}
				return Vector3.zero;
			}
		}
	}
}
