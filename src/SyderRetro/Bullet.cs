/*
 * Base bullet shared by the concrete Bullet_ types, holding definition-driven stats, the scene
 * object, hit counting and removal rules. A BulletUpdater on the scene object calls Update each
 * unpaused frame. Update ages the bullet, runs SlowUpdate every fourth frame to refresh the screen
 * position and test for off-screen removal, applies optional scale wobble and pulls the height
 * toward zero. Collisions either spend a pierce or go through DestroyBullet, which returns the
 * bullet through the subclass's ReleaseBullet and disables the collider script.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Factories;
using telvaTro.Processes;
using telvaTro.Pools;

namespace SyderRetro {
	 public class Bullet : ICollidable, ISyderRetroView, IBullet, IPoolable, IProcess
	{
		/// <summary>
		/// Counts every Bullet constructed, pooled ones included; nothing here decrements it.
		/// </summary>
		public static int NumberOfInstance = 0;
		
	 	public Bullet() : base()
		{
			NumberOfInstance++;
		}
		
		public bool ignorePause {
			get { return false; }
		}
		
		protected Vector3 baseScale;
		protected Vector3 actualScale;
		protected bool wobbler;
		
		public Vector3 scaleMin = Vector3.zero;
		public Vector3 scaleMax = Vector3.zero;
		public Vector3 scaleSpeed = Vector3.zero;
		
		public Renderer _bulletRenderer = null;
		public Renderer _gfxRenderer = null;
	 	/// <summary>
	 	/// Prefab names that have no OnDestroy_ animation. The list is shared by all bullets so a
	 	/// failed lookup is not repeated.
	 	/// </summary>
	 	protected static List<string> _onDestroyPrefabNotFound = new List<string>();
		protected bool _active = false;
		protected bool _mustDestroy = false;
	 	public BulletDef def = null;
		protected string _prefabName = null;
		protected WeaponView _owner = null;
		public BulletShooterView shooter = null;
		protected string _collisionTag = null;
		public AttributesGroupLogic attributes = null;
		protected GameObject _muzzle = null;
		public GameObject _bulletGO = null;
		public Transform _gfxGO = null;
		public BulletUpdater updater;
		
		public bool hittable;
		
		public WeaponView owner {
			get { return _owner; }
			set { 
				_owner = value;
				InitializeOwner();
			}
		}
		
		
		public string collisionTag {
			get { return _collisionTag; }
			set { _collisionTag = value; }
		}
		
		public GameObject muzzle {
			get { return _muzzle; }
		}
		
		public GameObject bulletGameObject {
			get { return _bulletGO; }
		}
		
		/// <summary>
		/// Muzzle placement is one unit back on x, turned 180 degrees about y when the ship's
		/// horizontalDirection is positive.
		/// </summary>
		private static Vector3 MUZZLE_POSITION_OFFSET = new Vector3(-1, 0, 0);
		private static Quaternion MUZZLE_DIRECTION_RIGHT = Quaternion.Euler(0 , 180,0);
		private static Quaternion MUZZLE_DIRECTION_LEFT = Quaternion.Euler(0, 0, 0);
		
		/// <summary>
		/// Screen-space position, refreshed in SlowUpdate. Both off-screen removal and the destroy
		/// animation read it.
		/// </summary>
		public Vector3 pos2D;
		
		#region public
		public virtual void Initialize () 
		{
			CreateCollider();
		}

		public virtual void Update ()
		{
			// firstTime is never set back, so a pooled bullet keeps the base scale taken on its
			// first ever Update.
			if(firstTime){
				baseScale = _bulletGO.transform.localScale;
				actualScale = Vector3.zero;
				firstTime = false;
			}
			
			_slowUpdate++;
			
			// Projection and the off-screen test run only every fourth frame, so a bullet can sit
			// up to three frames past the edge before removal.
			if(_slowUpdate % 4 == 0) 
			{
				SlowUpdate();
			}
			
			UpdateLifeTime();
			
			// Exceeding the life span only sets a flag. CheckInScreen removes a flagged bullet
			// once it is off screen.
			if(_lifeTime > _lifeSpan)
			{
				DestroyByDuration();
			}
			
			if(wobbler){
				wobbla();
			}
			
			UpdateClamp();
			
		}
		
		/// <summary>
		/// Moves each wobble axis at its own speed and reverses that speed at the bounds. With
		/// speed.x 2, max 0.5 and 0.3 seconds from 0, x reaches 0.6, is clamped to 0.5 and then
		/// shrinks at -2. Only this bullet's copy of the speed flips, not the definition's.
		/// </summary>
		public void wobbla()
		{
			actualScale += scaleSpeed * Time.deltaTime;
			
			if(actualScale.x > scaleMax.x){
				actualScale.x = scaleMax.x;
				scaleSpeed.x *= -1;
			}
			if(actualScale.y > scaleMax.y){
				actualScale.y = scaleMax.y;
				scaleSpeed.y *= -1;
			}
			if(actualScale.z > scaleMax.z){
				actualScale.z = scaleMax.z;
				scaleSpeed.z *= -1;
			}
			
			if(actualScale.x < scaleMin.x){
				actualScale.x = scaleMin.x;
				scaleSpeed.x *= -1;
			}
			if(actualScale.y < scaleMin.y){
				actualScale.y = scaleMin.y;
				scaleSpeed.y *= -1;
			}
			if(actualScale.z < scaleMin.z){
				actualScale.z = scaleMin.z;
				scaleSpeed.z *= -1;
			}
			
			_bulletGO.transform.localScale = baseScale + actualScale;
		}
		
		protected int _slowUpdate = 0;
		
		public virtual void SlowUpdate () 
		{
			pos2D = Camera.main.WorldToScreenPoint(GetPosition());
			
			CheckInScreen();
		}
		
		protected void UpdateClamp(){
			Vector3 pos = _bulletGO.transform.position;
			// Eases the height toward zero each frame. At 0.02 seconds per frame the step is 0.3
			// of the gap, so y 1 becomes 0.7.
			if(pos.y != 0)
				_bulletGO.transform.position = Vector3.Lerp(pos, new Vector3(pos.x,0,pos.z), 15 * Time.deltaTime);
		}
		
		public virtual void Destroy () 
		{
			
		}
		
		protected virtual void DestroyByDuration ()
		{
			_mustDestroy = true;
		}
		
		protected virtual void UpdateLifeTime ()
		{
			_lifeTime += Time.deltaTime;
		}
		
		public virtual void UpdateShooter ()
		{
		}
		
		/// <summary>
		/// Builds the scene object: finds the bullet_mesh child, attaches a disabled BulletUpdater
		/// for Activate to switch on, parks the object at (1000, 1000, 1000) and caches both
		/// renderers for Show and Hide.
		/// </summary>
		public virtual void CreateGameObjectFromSinglePrefab(string prefabName)
		{
			_prefabName = prefabName;
			_bulletGO = ResourcesManager.Self.LoadViewBulletPreafab(prefabName);
			
			_gfxGO = _bulletGO.transform.FindChild("bullet_mesh");
			
			updater = _bulletGO.AddComponent<BulletUpdater>();
			updater.bullet = this;
			updater.enabled = false;
			
			_bulletGO.transform.position = Vector3.one * 1000;
			
			CommonUtils.RecursiveGameObjectRenderQueue(_bulletGO, 10000);
			
			if(_bulletGO != null){
				_bulletRenderer = _bulletGO.renderer;
			}
			if(_gfxGO != null){
				_gfxRenderer = _gfxGO.renderer;
			}
		}
		
		public virtual void DestroyBullet ()
		{
			ReleaseBullet();
			RemoveCollider();
		}
		
		public virtual void ReleaseBullet ()
		{
			
		}
		
		protected virtual void InitializeOwner ()
		{
		}
		
		/// <summary>
		/// Removes the bullet only when it is outside the screen and either its def asks for
		/// off-screen removal or its life span has run out. Rect.Contains tests x and y only.
		/// </summary>
		protected virtual void CheckInScreen ()
		{
			if(def.destroyOutScreen || _mustDestroy){
			
				if(!SyderRetroGame.current.view.screenRect.Contains(pos2D)){
					DestroyBullet();
				}
			}
		}
		
		protected virtual void CreateCollider ()
		{
			
		}
		
		protected ColliderScript _colliderScript = null;

		public virtual void AddCollider ()
		{
			_colliderScript.enabled = true;
		}

		public virtual void RemoveCollider ()
		{
			_colliderScript.enabled = false;
		}
		
		public virtual void Activate ()
		{
			_active = true;
			_numberOfHit = 0;
		}
		
		/// <summary>
		/// The destroy animation plays only if the bullet was active, so a second release adds
		/// nothing.
		/// </summary>
		public virtual void Release ()
		{
			if(_active) PlayDestroyAnimation();
			_active = false;
		}
		
		public virtual void SetStartPosition (Vector3 position)
		{
			
		}
		
		public virtual void SetStartRotation (Quaternion rotation)
		{
		}
		
		public virtual Vector3 GetPosition ()
		{
			return Vector3.zero;
		}
		
		public void OnCollisionEnter (ICollidable otherCollidable)
		{
			if(hittable)
				manageHittableBullet(otherCollidable);
		}
			
		/// <summary>
		/// A hittable bullet blocks any collidable whose type name contains "bullet", ignoring
		/// case. That bullet spends a pierce or is destroyed, and this one then takes a hit through
		/// TryDestroyBullet. If the other def ignores shield collisions, neither bullet is
		/// affected.
		/// </summary>
		public void manageHittableBullet (ICollidable otherCollidable)
		{
			if(otherCollidable.GetType().Name.ToLower().Contains("bullet"))
			{
				Bullet b = (Bullet)otherCollidable;
				
				if(b.def.ignoreShieldCollision) return;
				
				if(b.canPierce())
				{
					b.pierce();
				}
				else
				{
					b.DestroyBullet();	
				}
				
				TryDestroyBullet();
			}
		}
		
		/// <summary>
		/// A remaining pierce absorbs the hit. Otherwise a level stat is counted when the owner's
		/// ship is an EnemyViewShip, and the bullet is destroyed.
		/// </summary>
		public virtual void TryDestroyBullet ()
		{
			if(canPierce()){
				
				pierce();
				return;
			}
			
			if(owner != null && owner.ownerShip != null && owner.ownerShip is EnemyViewShip){
				SyderRetroStats.Self.LevelStatAdd("PlayerBulletsFragged", 1);
			}
			
			DestroyBullet();
		}
		
		/// <summary>
		/// Spawns the def's HitGfx prefab at the bullet before the pierce-or-destroy step.
		/// </summary>
		public virtual void TryDestroyBulletOnColliderHit(){
			
			GameObject shatter = ResourcesManager.Self.LoadCommonPreafab(def.HitGfx);
			
			if(shatter != null){
				shatter.transform.position = bulletGameObject.transform.position;
			}
			
			TryDestroyBullet();
		}
		
		#endregion
		
		#region protected
		
		protected virtual void Show ()
		{
			if(_bulletRenderer != null)
			{
				_bulletRenderer.enabled = true;
			}
			if(_gfxRenderer != null)
			{
				_gfxRenderer.enabled = true;
			}
		}
		
		protected virtual void Hide ()
		{
			if(_bulletRenderer != null)
			{
				_bulletRenderer.enabled = false;
			}
			if(_gfxRenderer != null)
			{
				_gfxRenderer.enabled = false;
			}
		}
		
		/// <summary>
		/// The muzzle prefab is loaded once and reused on later shots.
		/// </summary>
		public virtual void MuzzleFlash ()
		{
			if(_muzzle == null)
			{
				_muzzle = ResourcesManager.Self.LoadCommonPreafab(def.MuzzlePrefabName);
			}
			
			_muzzle.transform.parent = shooter.transform;
			_muzzle.transform.localPosition = MUZZLE_POSITION_OFFSET;
			_muzzle.transform.rotation = shooter.weaponOwner.ownerShip.horizontalDirection > 0 ? MUZZLE_DIRECTION_RIGHT :  MUZZLE_DIRECTION_LEFT;
		}
		
		public virtual void MuzzleFlashOnShip()
		{
			if(_muzzle == null)
			{
				_muzzle = ResourcesManager.Self.LoadCommonPreafab(def.MuzzlePrefabName);
			}
			
			_muzzle.transform.parent = shooter.weaponOwner.ownerShip.shipGameObject.transform;
			_muzzle.transform.localPosition = Vector3.one;
		}
		
		/// <summary>
		/// Attributes are rebuilt only on the first call or for a different def, so reapplying the
		/// same def keeps current values. The defaults are speed 0, damage 0, a life of 2 seconds
		/// and 0 extra hits.
		/// </summary>
		public void SetDef (BulletDef def_)
		{
			if(attributes == null || def != def_)
			{
				attributes = AttributesGroupLogic.CreateFromDef(def_.attributes);
				_speed = attributes.GetFloat("Speed", 0.0f);
				_damage = attributes.GetFloat("Damage", 0.0f);
				_lifeSpan = attributes.GetFloat("BulletDuration", 2.0f);
				_numberOfHitBeforeDestroy = attributes.GetFloat("BulletNumberOfHitsBeforeDestroy", 0);
				SetColor(def_);
				SetScale(def_);
			}
			
			def = def_;
			
			// hittable changes only when the def gives a value. Any text other than "true",
			// ignoring case, turns it off.
			if(def != null && def.hittable != null){
				hittable = def.hittable.ToLower() == "true";
			}
			
			scaleMin = def.wobbleScaleMinVect;
			scaleMax = def.wobbleScaleMaxVect;
			scaleSpeed = def.wobbleScaleSpeedVect;
			
			// A nonzero wobble speed switches wobbler on; a zero speed leaves its earlier value.
			if(scaleSpeed != Vector3.zero){
				wobbler = true;
			}
		}
		
		public float speed { get { return _speed; } }
		public float damage { get { return _damage; } }
		public float lifeSpan { get { return _lifeSpan; } }
		public float numberOfHitBeforeDestroy { get { return _numberOfHitBeforeDestroy; } }
		
		protected float _speed = 0.0f;
		protected float _damage = 0.0f;
		protected float _lifeSpan = 0.0f;
		protected float _numberOfHitBeforeDestroy = 0.0f;
		protected Color _color = Color.black;
		protected Color _originalColor = Color.black;
		
		/// <summary>
		/// Black doubles as unset. The first def with a color captures the current color as the
		/// original, and a later def without one restores it. A def color of black is not applied.
		/// </summary>
		protected virtual void SetColor (BulletDef def_)
		{
			if(!string.IsNullOrEmpty(def_.ColorString))
			{
				_color = def_.color;
				if(_originalColor == Color.black)
				{
					_originalColor = GameObjectFactory.GetBulletFirstColor(this);
				}
				if(_color != Color.black)
				{
					GameObjectFactory.SetBulletColorRecursive(this,_color);
				}
			}
			else if(_color != Color.black)
			{
				GameObjectFactory.SetBulletColorRecursive(this,_originalColor);
				_color = Color.black;
			}
		}
		
		protected Vector3 _scale = Vector3.zero;
		protected Vector3 _originalScale = Vector3.zero;
		
		protected bool firstTime = true;
		
		/// <summary>
		/// The zero vector doubles as unset. The prefab scale is captured once, a def scale
		/// multiplies it per axis, and a def without a scale restores it. For example, (2, 1, 1) on
		/// (0.5, 0.5, 0.5) gives (1, 0.5, 0.5).
		/// </summary>
		protected virtual void SetScale (BulletDef def_)
		{
			if(!string.IsNullOrEmpty(def_.ScaleString))
			{
				_scale = def_.scale;
				
				if(_originalScale == Vector3.zero)
				{
					_originalScale = _bulletGO.transform.localScale;
				}
					
				if(_scale != Vector3.zero)
				{
					_bulletGO.transform.localScale = new Vector3(_originalScale.x * _scale.x, _originalScale.y * _scale.y, _originalScale.z * _scale.z);
				}
				
			}
			else if(_scale != Vector3.zero)
			{
				_bulletGO.transform.localScale = _originalScale;
				_scale = Vector3.zero;
			}
		}

		public virtual void OnCollisionStay (ICollidable otherCollidable)
		{
		}

		public virtual void OnCollisionExit (ICollidable otherCollidable)
		{
		}
		
		public void OnCollisionEnterFriend (ICollidable otherCollidable)
		{
			
		}
		public void OnCollisionStayFriend (ICollidable otherCollidable)
		{
			
		}

		/// <summary>
		/// With BulletNumberOfHitsBeforeDestroy at 2, the first two ship hits only count up, and
		/// the third plays the sound and releases the bullet. This path calls ReleaseBullet, not
		/// DestroyBullet, so the collider script is left as it is.
		/// </summary>
		public virtual void CollidedWithShip ()
		{
			if(_numberOfHit >= _numberOfHitBeforeDestroy)
			{
				SyderRetroAudio.Self.PlaySound(def.HitGfx, _bulletGO.transform.position);
				ReleaseBullet();
			}
			else
			{
				_numberOfHit ++;
			}
			
			// For player ships, hits are counted in one of two stats, chosen by the weapon's
			// isBomb text.
			if(owner.ownerShip is PlayerViewShip){
				if(owner.def.isBomb == "false"){
					SyderRetroStats.Self.LevelStatAdd("PlayerBulletsHits", 1);
				} else {
					SyderRetroStats.Self.LevelStatAdd("PlayerBombsHits", 1);
				}
			}
		}
		
		protected float _numberOfHit = 0;
		
		/// <summary>
		/// With the default of zero allowed hits, this is always false.
		/// </summary>
		public bool canPierce ()
		{
			return _numberOfHit < _numberOfHitBeforeDestroy;
		}
		
		public void pierce()
		{
			_numberOfHit ++;
		}
		
		private void AddToAccuracyMultiplier(float delta)
		{
			GenericViewShip ownerShip = owner.ownerShip;
			if(ownerShip is PlayerViewShip){
				AttributeLogic attr = ownerShip.logic.attributes.GetAttribute("AccuracyMultiplier");
				attr.floatValue += delta;
			}
		}
		
		protected float _lifeTime = 0;
		
		/// <summary>
		/// Skips bullets that are off screen or whose prefab earlier had no OnDestroy_ animation. A
		/// failed load records the name so later bullets skip the lookup.
		/// </summary>
		protected virtual void PlayDestroyAnimation ()
		{
			if(_onDestroyPrefabNotFound.Contains(_prefabName)
				|| !SyderRetroGame.current.view.screenRect.Contains(pos2D)) 
			{
				return;
			}
			GameObject go = ResourcesManager.Self.LoadViewBulletPreafab( "StateAnimations/OnDestroy_"+ _prefabName);
			if(go != null)
			{
				go.transform.position = _bulletGO.transform.position;
			}
			else
			{
				_onDestroyPrefabNotFound.Add(_prefabName);
			}
		}
		
		public virtual bool IgnoreShipCollisionCheck(GenericViewShip collidedShip) {
			return false;
		}
		
		#endregion
		
		
	}
}
