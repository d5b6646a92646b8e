/*
 * Builds and drives the scene side of a ship whose game state lives in a GenericLogicShip.
 * Assigning the logic property runs PreSetUpLogic and then SetUpLogic, which subscribe to the
 * logic's component, destroy and points events, get the ship GameObject from GetPrefab and attach
 * mover, shooter, collider, minimap and updater scripts, with the script classes resolved by name
 * through ReflectionUtils. Weapon and shield logic components that are added to or removed from
 * the logic are mirrored as WeaponView and ShieldView objects, which Fire and the bullet handlers
 * use. Contacts reported through ICollidable are routed by kind to handlers that apply attribute
 * modifiers from defs, bounce the movers, award points and keep level statistics. String-argument
 * methods let level scripts place, move, rotate and decorate the ship, and the logic's destroy
 * event tears the view down through hLogicDestroyed and Destroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using telvaTro.XMLScript;
using telvaTro.Factories;
using telvaTro.Services;
using telvaTro.Events;
using telvaTro;

namespace SyderRetro{
    public class GenericViewShip : ICollidable, ISyderRetroView, IWeaponable {

        /// <summary>
        /// Kind of hostile contact that the bullet and ship handlers record in _lastCollision;
        /// ShipDeath reads it to pick which kill statistic an enemy's death adds to. BULLET is the
        /// first member, so it is also the field's default value, and an enemy that dies with
        /// nothing recorded counts as a bullet kill.
        /// </summary>
        public enum COLLIDERTYPE{
            BULLET,
            BOMB,
            SHIP
        }

        public bool extraSpeedOn = false;
        /// <summary>
        /// Read from the ship object at the end of SetUpLogic, after every component has been added
        /// there; Update then keeps its enabled flag opposite to logic.ghostMode.
        /// </summary>
        public Collider collider = null;
        public COLLIDERTYPE _lastCollision;

        /// <summary>
        /// Filled during SetUpLogic with the renderers found under the ship object; hideShip and
        /// showShip flip only these, so colliders and scripts keep running while the ship is
        /// hidden.
        /// </summary>
        public List<Renderer> shipRenderers = new List<Renderer>();

        public delegate void ShipViewEvent(GenericViewShip shipView);
        /// <summary>
        /// Raised by hLogicDestroyed just before Destroy runs, so subscribers still see the ship
        /// object, its weapons and its shields in place.
        /// </summary>
        public event ShipViewEvent OnDestroy;

        /// <summary>
        /// One view per weapon or shield logic component, created in hComponentAdded and taken out
        /// in hComponentRemoved; Destroy stops every entry but does not clear the lists.
        /// </summary>
        protected List<WeaponView> _weapons = new List<WeaponView>();
		protected List<ShieldView> _shields = new List<ShieldView>();

        protected GenericLogicShip _logic = null;
        /// <summary>
        /// Each assignment stores the logic and then runs PreSetUpLogic and SetUpLogic in that
        /// order, so the subscriptions and the ship object are built again on every assignment.
        /// </summary>
        public GenericLogicShip logic {
            get { return _logic; }
            set {
                _logic = value;
                PreSetUpLogic();
                SetUpLogic();
            }
        }

        protected string _collisionTag;
        public string collisionTag {
            get{ return _collisionTag; }
            set{ _collisionTag = value; }
        }

        protected GameObject _shipGameObject;
        public GameObject shipGameObject {
            get{ return _shipGameObject; }
        }
        /// <summary>
        /// Assigned only in the game state when the mover class named by the ship def resolves; it
        /// holds whatever CPUMover the ship object carries after the mover script is added, so it
        /// can be null.
        /// </summary>
        public CPUMover mover;
        public bool _canUseWeapon = true;
        protected bool _isOnScreen = false;
        protected HUDHpBar_GenericShip _healthBar;
        public float shooterDelay = 0;

        protected int _horizontalDirection = 1;
        public int horizontalDirection {
            get{ return _horizontalDirection; }
            set{ _horizontalDirection = value; }
        }
        protected float _verticalSpeed = 0f;
        protected float _horizontalSpeed = 0f;
        public float horizontalSpeed {
            get{ return _horizontalSpeed; }
        }
        
        public Transform myTransform;
        
        /// <summary>
        /// Copied from the game view once in SetUpLogic; UpdateOnScreen tests pos2D against this
        /// copy, so a later change to the game view's rectangle is not seen here.
        /// </summary>
        public Rect screenRect;
        
        /// <summary>
        /// Screen-space position from Camera.main.WorldToScreenPoint, refreshed on every Update; x
        /// and y are pixels and z is the distance from the camera.
        /// </summary>
        public Vector3 pos2D = Vector3.zero;
        /// <summary>
        /// World position saved on every Update while the ship object exists; AddExplosionPrefab
        /// places explosions here, so the last frame's position is still available during teardown.
        /// </summary>
        protected Vector3 _lastPos3D = Vector3.zero;
        public Vector3 lastFormationLookUp = Vector3.zero;
        /// <summary>
        /// Counts Update calls since construction; OnCollisionEnter drops contacts while it is
        /// below 3, so hostile contacts are ignored until three Update calls have run (the values
        /// 0, 1 and 2 are skipped).
        /// </summary>
        protected int _collisionTime = 0;
        protected int _slowUpdate = 0;

        public bool fadedOut = false;

        /// <summary>
        /// pointsOnHit is replaced on each scoring bullet hit; ownerShipPoints and lifeUpCharge are
        /// the level stats looked up on the first player hit and then kept for the life of this
        /// view.
        /// </summary>
        protected AttributeLogic pointsOnHit;
        protected AttributeLogic ownerShipPoints;
        protected AttributeLogic lifeUpCharge;
        

        /// <summary>
        /// Initialize is virtual, so a subclass override runs from here, after the subclass's field
        /// initializers but before its constructor body; logic is still null at that moment.
        /// </summary>
        public GenericViewShip()
        {
            Initialize();
        }

        /// <summary>
        /// Hook that runs after the new logic is stored and before SetUpLogic; the base does
        /// nothing.
        /// </summary>
        protected virtual void PreSetUpLogic()	{
        }


        public void hideShip() {
            for(int i=0; i<shipRenderers.Count; i++){
                shipRenderers[i].enabled = false;
            }  
        }
        public void showShip() {
            for(int i=0; i<shipRenderers.Count; i++){
                shipRenderers[i].enabled = true;
            }  
        }

        /// <summary>
        /// Builds the ship object and its scripts for the current logic. The order matters: the
        /// object must exist before components are added to it, logic.SetUpView runs only after the
        /// collider, minimap and health bar are in place, and the collider field is read last so it
        /// sees the components added along the way.
        /// </summary>
        protected virtual void SetUpLogic()	{

            // The four logic subscriptions that follow are the same four that Destroy removes;
            // from here on, components the logic adds reach hComponentAdded.
            screenRect = SyderRetroGame.current.view.screenRect;
            
            //logic attach
            logic.OnComponentAdd += hComponentAdded;
            logic.OnComponentRemove += hComponentRemoved;
            logic.OnDestroy += hLogicDestroyed;
            logic.OnPointsUp += hShowPoints;			

            string shipPrefabName = logic.shipDef.PrefabName;
            // The base GetPrefab returns null, and the lines below use the result without a check,
            // so a view class has to override GetPrefab to return the instance to drive.
            _shipGameObject = GetPrefab(shipPrefabName);


            _shipGameObject.name = _shipGameObject.name.Replace("(Clone)", string.Empty);//Make it shorter and friendlier

            GameObjectFactory.getRenderersRecursive(_shipGameObject, shipRenderers);


            myTransform = _shipGameObject.transform;

            // Outside the game state the ship keeps its spawned parent and gets no mover script;
            // only the gameplay state reparents it under the scene container and adds a mover.
            if(SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
            {
                
                myTransform.parent = GameSceneView.container;


                // The mover class name comes from the ship def; a name that does not resolve gives
                // null, and the ship then gets no mover.
                Type moverClassType = ReflectionUtils.GetTypeUsingAssembly(logic.shipDef.MoverScript.ClassName, this);

                if(moverClassType != null)
                {
                    // If the added component is not a ShipScript the cast gives null and shipView
                    // stays unset; mover is then read back as whatever CPUMover the object
                    // carries.
                    ShipScript script = _shipGameObject.AddComponent(moverClassType) as ShipScript;
                    mover = _shipGameObject.GetComponent<CPUMover>();
                    if(script != null) {
                        script.shipView = this;
                    }

                }
            }


            // _canUseWeapon is false outside gameplay; a shooter class that is not found adds no
            // shooter.
            if(_canUseWeapon) { //Not in menu

                Type shooterClassType = ReflectionUtils.GetTypeUsingAssembly(logic.shipDef.ShooterScript.ClassName, this);
                // The shooter is resolved and attached the same way as the mover, but in any
                // state, gated only by _canUseWeapon.
                ShipScript shooterScript = shooterClassType == null ? null : _shipGameObject.AddComponent(shooterClassType) as ShipScript;
                if(shooterScript != null) {
                    shooterScript.shipView = this;
                }
            }

            //Add Collider
            ColliderScript colliderScript = _shipGameObject.AddComponent<ColliderScript>();
            // ColliderScript is handed this object as its ICollidable, so its contacts come back
            // to the collision methods below.
            colliderScript.collidable = this;

            
            MiniMapViewerScript scriptMiniMap = _shipGameObject.AddComponent<MiniMapViewerScript>();
            scriptMiniMap.shipView = this;


            // Starts the def's in-animation through InOutScript before the logic is told about the
            // view.
            FadeIn();

            // A health bar exists only when the ship def asks for one. Update drives it, and
            // PostDestroyActions, Destroy and ShipDeath each release it and null the field, so its
            // Destroy runs at most once.
            if(logic.shipDef.HpBar) {
                _healthBar = new HUDHpBar_GenericShip(logic);
            }
           
            // Hands this view to the logic once the scripts, collider and health bar exist.
            logic.SetUpView(this);

            
            // Only enemy views get a ShipUpdaterScript, which is given a reference back to this
            // view.
            if(this is EnemyViewShip) {
                ShipUpdaterScript shipUpdaterScript = _shipGameObject.AddComponent<ShipUpdaterScript>();
                shipUpdaterScript.shipView = this;
            }


            // When the prefab has a rigidbody, it is woken in case it starts asleep.
            if(_shipGameObject.GetComponent<Rigidbody>()!=null) {
                _shipGameObject.rigidbody.WakeUp();
            }

            collider = shipGameObject.GetComponent<Collider>();
        }

        public virtual void Initialize() {
        }
        /// <summary>
        /// Per-frame refresh: it syncs the collider with ghost mode, records the world and screen
        /// positions, updates the on-screen flag and the health bar, and advances the frame
        /// counters. It returns at once when the ship object is null, which includes after Unity
        /// has destroyed it, because Unity's == reports destroyed objects as null.
        /// </summary>
        public virtual void Update() {

            if(shipGameObject == null) {
                return;
            }

            // Ghost mode turns the collider off and leaving ghost mode turns it back on; the
            // enabled checks mean the flag is written only when it actually changes.
            if(logic.ghostMode && collider!=null && collider.enabled==true) {
                collider.enabled = false;
            }

            if(!logic.ghostMode && collider!=null && collider.enabled==false) {
                collider.enabled = true;
            }

            // Both positions are recorded before UpdateOnScreen, which reads pos2D.
            _lastPos3D = myTransform.position;
            pos2D = Camera.main.WorldToScreenPoint(myTransform.position);

            UpdateOnScreen();
            _slowUpdate++;
            if(_healthBar!=null) {
                _healthBar.Update();
            }
            _collisionTime++;
        }

        /// <summary>
        /// Rect.Contains on a Vector3 tests only x and y, so the depth held in pos2D.z plays no
        /// part.
        /// </summary>
        protected void UpdateOnScreen()	{
            _isOnScreen = screenRect.Contains(pos2D);
        }
        
        public virtual bool IsOnScreen() {
            return _isOnScreen;
        }

        /// <summary>
        /// Tears the view down in a fixed order: subclass cleanup, stopping every weapon and shield
        /// view, death effects, health bar release, removing the four logic subscriptions, and
        /// finally destroying the ship object. Logic must still be set, because both the health
        /// check and the unsubscribing read it.
        /// </summary>
        public void Destroy()
        {
            PostDestroyActions();
            foreach(WeaponView item in _weapons) {
                ApplicationManager.Stop(item);
            }


            foreach(ShieldView item in _shields) {
                ApplicationManager.Stop(item);
            }


            // Death effects and kill statistics run only when health has reached zero or below,
            // and always for a player ship; an enemy destroyed with health left goes without
            // explosion, sound or stats.
            if((logic.health <= 0 || this is PlayerViewShip)) {
                ShipDeath();
            }
            
            if(_healthBar!=null) {
                _healthBar.Destroy();
                _healthBar = null;
            }


            //Remove logic listeners
            logic.OnComponentAdd -= hComponentAdded;
            logic.OnComponentRemove -= hComponentRemoved;
            logic.OnDestroy -= hLogicDestroyed;
            logic.OnPointsUp -= hShowPoints;

            // Unity destroys the object at the end of the current frame rather than at this call,
            // so code later in the same frame can still find it.
            MonoBehaviour.Destroy(_shipGameObject);
        }

        /// <summary>
        /// Override point that Destroy runs first; the base releases the health bar. An override
        /// that skips the base still gets the bar released later in Destroy.
        /// </summary>
        public virtual void PostDestroyActions() {
            if(_healthBar!=null) {
                _healthBar.Destroy();
                _healthBar = null;
            }
        }

        /// <summary>
        /// Fires every non-bomb weapon view in list order and does nothing in ghost mode. Any
        /// exception in the loop is logged as a warning, and the weapons after the failing one do
        /// not fire in this call.
        /// </summary>
        public virtual void Fire()
        {
        	if(logic.ghostMode) {
                return;
            }
            try {
                for(int i=0; i<_weapons.Count; i++) {
                    WeaponView item = _weapons[i];
                    if(item.IsBomb()) {
                        continue;
                    }
                    item.Fire();
                }

            } catch(Exception e) {
                Trace.LogWarning("weapon removed in fire cycle: "+e);
            }
        }

        /// <summary>
        /// Adds the def's bomb weapon to the logic when BombNumber is above zero and no weapon of
        /// that name is attached yet. The new WeaponLogic_Base reaches this view through
        /// OnComponentAdd, which builds its WeaponView. BombNumber itself is not changed here, and
        /// a second call while the bomb weapon is still attached does nothing.
        /// </summary>
        public virtual void Bomb()
        {
            if(logic.attributes.GetAttribute("BombNumber").floatValue > 0) {
                bool exists = false;

                foreach(WeaponView item in _weapons) {
                    if(item.logic.def.name == logic.shipDef.BombWeapon) {
                        exists = true;
                        break;
                    }
                }

                if(!exists) {
                    new WeaponLogic_Base(logic.shipDef.BombWeapon).AddToShip(logic);
                }
            }
        }


        public virtual void ChangeDirection(int dir)
        {
            _horizontalDirection = dir;
        }

        /// <summary>
        /// Returns the ship instance for SetUpLogic to drive; the base returns null.
        /// </summary>
        protected virtual GameObject GetPrefab(string shipPrefabName) {
            return null;
        }

        /// <summary>
        /// Plays the def's explosion sound and places its explosion effect at the last recorded
        /// position, skipping each one whose name is empty, then releases the health bar. Enemies
        /// also add one to the kill statistic chosen by _lastCollision and one to PlayerKills.
        /// </summary>
        protected virtual void ShipDeath()
        {
            if(!string.IsNullOrEmpty(logic.shipDef.ExplosionSfx)){
                SyderRetroAudio.Self.PlaySound(logic.shipDef.ExplosionSfx);
            }

            if(!string.IsNullOrEmpty(logic.shipDef.ExplosionGfx)){
                AddExplosionPrefab(logic.shipDef.ExplosionGfx);
            }


           	if(_healthBar!=null) {
                _healthBar.Destroy();
                _healthBar = null;
            }

            if(this is EnemyViewShip){
            	switch(_lastCollision){
	          		case COLLIDERTYPE.BULLET:
	                	SyderRetroStats.Self.LevelStatAdd("PlayerBulletsKills",1);
	                break;			               
	                case COLLIDERTYPE.BOMB:
	                	SyderRetroStats.Self.LevelStatAdd("PlayerBombsKills",1);
	                break;
	                case COLLIDERTYPE.SHIP:
	                	SyderRetroStats.Self.LevelStatAdd("PlayerBodyKills",1);
	                break;	                
	            }

                SyderRetroStats.Self.LevelStatAdd("PlayerKills",1);
            }
        }

        /// <summary>
        /// Builds a view for a newly added weapon or shield logic component. The view class name is
        /// the namespace prefix plus the def's viewClassName, so X gives SyderRetro.WeaponView_X or
        /// SyderRetro.ShieldView_X; a name that does not resolve leaves viewType null, and
        /// Activator.CreateInstance throws on it. logic, def and owner are set before Initialize so
        /// the view can read them there, and only then is the view added to the list that Fire or
        /// the bullet handler iterates.
        /// </summary>
        public void hComponentAdded(IShipLogicComponent component)
        {
        	if(component is WeaponLogic_Base) {
                WeaponDef weaponDef = ((WeaponLogic_Base)component).def;
                string className = weaponDef.viewClassName;
                string viewClassName = "SyderRetro.WeaponView_" + className;
                Type viewType = ReflectionUtils.GetTypeUsingAssembly(viewClassName, this);
                WeaponView weaponView = Activator.CreateInstance(viewType) as WeaponView;
                weaponView.logic = (WeaponLogic_Base)component;
                weaponView.def = weaponDef;
                weaponView.owner = this;
                weaponView.Initialize();

                _weapons.Add(weaponView);
            }

            if(component is ShieldLogic_Base) {
                ShieldDef shieldDef = ((ShieldLogic_Base)component).def;
                string className = shieldDef.viewClassName;
                string viewClassName = "SyderRetro.ShieldView_" + className;
                Type viewType = ReflectionUtils.GetTypeUsingAssembly(viewClassName, this);
                ShieldView shieldView = Activator.CreateInstance(viewType) as ShieldView;
                shieldView.logic = (ShieldLogic_Base)component;
                shieldView.def = shieldDef;
                shieldView.owner = this;
                shieldView.Initialize();

                _shields.Add(shieldView);
            }
        }

        /// <summary>
        /// Finds the view whose logic is this exact component, takes it out of the list and stops
        /// it; a component with no matching view is ignored. Weapons are matched on the logic
        /// reference alone, while shields must also have the view type built from the def's class
        /// name.
        /// </summary>
        public void hComponentRemoved(IShipLogicComponent component)
        {
        	if(component is WeaponLogic_Base) {
                WeaponView weaponView = null;
                foreach(WeaponView item in _weapons) {
                    if(item.logic == component) {
                        weaponView = item;
                        break;
                    }
                }

                if(weaponView!=null) {
                    _weapons.Remove(weaponView);
                    ApplicationManager.Stop(weaponView);
                }
            }

            if(component is ShieldLogic_Base) {
                string className = ((ShieldLogic_Base)component).def.viewClassName;
                string viewClassName = "SyderRetro.ShieldView_" + className;
                Type viewType = ReflectionUtils.GetTypeUsingAssembly(viewClassName, this);

                ShieldView shieldView = null;
                foreach(ShieldView item in _shields) {
                    // Shield views are matched by their logic instance, so shields sharing a view
                    // class are removed one by one.
                    if(item.GetType() == viewType && item.logic == component) {
                        shieldView = item;
                        break;
                    }
                }

                if(shieldView!=null) {
                    _shields.Remove(shieldView);
                    ApplicationManager.Stop(shieldView);
                }
            }
        }



        /// <summary>
        /// Runs when the logic is destroyed: OnDestroy subscribers are told first, then Destroy
        /// tears the view down and removes this handler from the logic.
        /// </summary>
        public void hLogicDestroyed()
        {
            if(OnDestroy!=null) {
                OnDestroy(this);
            }
            Destroy();
        }

        /// <summary>
        /// Marks the view as faded and starts the def's out-animation; the ship object is not
        /// destroyed here.
        /// </summary>
        public virtual void FadeOut()
        {
            fadedOut = true;
            InOutScript.CreateFromDef(this, logic.shipDef.OutAnimation);
        }

        public virtual void FadeIn()
        {
            
            InOutScript.CreateFromDef(this, logic.shipDef.InAnimation);
        }

        /// <summary>
        /// Handles contact with a plain Collider. An enemy runs the bounce handling and also loses
        /// 500 Health when its def sets CollideWithBG; any other ship loses 500 Health on every
        /// such contact.
        /// </summary>
        public virtual void OnCollisionEnterGenericCollider(Collider otherCollider)
        {
			if(this is EnemyViewShip) {
				OnCollisionEnterGenericColliderEnemy(otherCollider);
				if(logic.shipDef.CollideWithBG) {
					logic.attributes.GetAttribute("Health").floatValue -= 500;		        
		        }

			}else {
				logic.attributes.GetAttribute("Health").floatValue -= 500;		        
		        return;
			}
        }
		
		/// <summary>
		/// Pushes an enemy away from the collider it touched. The push starts as the flat vector
		/// from the other object to this ship. When a ray of length 10 toward the other object hits
		/// something, the mover's heading reflected about the hit normal is used instead, and the
		/// hit costs 5 Health. Without a mover, no push is applied.
		/// </summary>
		public virtual void OnCollisionEnterGenericColliderEnemy(Collider otherCollider)
        {
	        if(otherCollider.gameObject.layer == 2) { //ignore ship raycast
	            return;
	        }
	        
	        Vector3 dir = -(otherCollider.gameObject.transform.position - myTransform.position).normalized;
            // Zeroing y keeps the push in the ground plane. When the ray misses, this vector is
            // used as it stands, so its length is below 1 whenever the two objects differ in
            // height.
            dir.y = 0; 

            Ray ray = new Ray(myTransform.position, -dir);
	        RaycastHit hit = new RaycastHit();

	        if (Physics.Raycast(ray, out hit, 10))
	        {
	            dir = hit.normal;

	            IMover mover = GetCurrentMover();
	            if(mover == null) {
	                return;
	            }

	            Vector2 mvector2D = mover.SpeedVector;
	            Vector3 mvector3D = new Vector3(mvector2D.x,0,mvector2D.y).normalized;

	            // Reflection r = v - 2(v·n)n: for the heading (1,0,0) against the normal (-1,0,0),
	            // the dot product is -1 and r is (-1,0,0), a straight reversal.
	            Vector3 bounce = -2 * Vector3.Dot(mvector3D, hit.normal) * hit.normal + mvector3D;

	            dir = bounce.normalized;

	            logic.attributes.GetAttribute("Health").floatValue -= 5;
	        }

	        IMover currentMover = GetCurrentMover();
	        if(currentMover == null) {
	            return;
	        }
	        currentMover.ExtraForce(new Vector3(dir.x, 0, dir.z) * 1f);
        }

        public virtual void OnCollisionEnter(ICollidable otherCollidable)
        {
            //Safeguard for collision between enemy bullets and the enenies ships that can fire owns.
            if(_collisionTime < 3) {
                return;
            }

            // Routing is by the other object's type, and power-ups count only for the player ship;
            // the three tests are separate ifs, so every matching handler runs.
            if(otherCollidable is Bullet) {
                hCollisionEnterWithBullet((Bullet)otherCollidable);
            }

            if(this is PlayerViewShip && otherCollidable is PowerUpView) {
                hCollisionEnterWithPowerUp((PowerUpView)otherCollidable);
            }

            if(otherCollidable is GenericViewShip) {
                hCollisionEnterWithShip((GenericViewShip)otherCollidable);
            }
        }

        /// <summary>
        /// Friendly contacts skip the _collisionTime warm-up that hostile contacts go through.
        /// </summary>
        public virtual void OnCollisionEnterFriend(ICollidable otherCollidable)
        {
            if(otherCollidable is Bullet) {
                hCollisionEnterWithBulletFriend((Bullet)otherCollidable);
            }

            if(otherCollidable is GenericViewShip) {
                hCollisionEnterWithShipFriend((GenericViewShip)otherCollidable);
            }
        }

        /// <summary>
        /// Continuing hostile contact: ships and bullets keep applying their stay modifiers on each
        /// call that reports it.
        /// </summary>
        public virtual void OnCollisionStay(ICollidable otherCollidable)
        {
            if(otherCollidable is GenericViewShip) {
                hCollisionStayWithShip((GenericViewShip)otherCollidable);
            }

            if(otherCollidable is Bullet) {
                hCollisionStayWithBullet((Bullet)otherCollidable);
            }

        }

        public virtual void OnCollisionStayFriend(ICollidable otherCollidable)
        {
            if(otherCollidable is GenericViewShip) {
                hCollisionStayWithShipFriend((GenericViewShip)otherCollidable);
            }
        }

        public virtual void OnCollisionExit(ICollidable otherCollidable)
        {
        }

        /// <summary>
        /// First hostile bullet hit: hGenericCollisionWithBullet applies the bullet's enter
        /// modifiers and awards points, then the hit is counted. HitNumber and _lastCollision
        /// change even when the shared handler returned early for ghost mode or an ignored bullet.
        /// isBomb is compared with the exact text false, so any other text records the hit as a
        /// bomb.
        /// </summary>
        protected virtual void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
        {
            hGenericCollisionWithBullet(otherCollidableBullet,AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG, true, false);
            logic.attributes.GetAttribute("HitNumber").floatValue ++;
            
            if(otherCollidableBullet.owner.def.isBomb=="false"){
            	_lastCollision = COLLIDERTYPE.BULLET;            	
            }else{
            	_lastCollision = COLLIDERTYPE.BOMB;
            }
            
            if(this is PlayerViewShip) {
            	SyderRetroStats.Self.LevelStatAdd("PlayerHitsCount",1);
            }
            
        }

        /// <summary>
        /// Bullets fired by this very ship are ignored; other bullets from the same side apply
        /// their friendly modifiers without awarding points.
        /// </summary>
        protected virtual void hCollisionEnterWithBulletFriend(Bullet otherCollidableBullet)
        {
        	if(otherCollidableBullet.owner.ownerShip == this) {
                return;
            }

            hGenericCollisionWithBullet(otherCollidableBullet, AttributeModifierDef.COLLISIONENTER_VS_FRIENDLY_TAG, false, false);
        }

        /// <summary>
        /// Repeats the stay modifiers while a bullet keeps touching; because fromOnStay is true, no
        /// points are given and the bullet is neither destroyed nor told it hit.
        /// </summary>
        protected virtual void hCollisionStayWithBullet(Bullet otherCollidableBullet)
        {
            hGenericCollisionWithBullet(otherCollidableBullet, AttributeModifierDef.COLLISIONSTAY_VS_DIFFERENT_TAG, false, true);


        }

        /// <summary>
        /// Shared bullet-hit path, skipped in ghost mode or when the bullet asks to ignore this
        /// ship. It applies the bullet def's modifier group named by attributeGroupID, optionally
        /// awards points, and on a first contact either destroys the bullet (unpierceable ship) or
        /// lets the bullet handle the hit. Every shield view is then told about the bullet, and the
        /// ship's hit sound and both hit effects play at the bullet.
        /// </summary>
        protected void hGenericCollisionWithBullet(Bullet otherCollidableBullet, string attributeGroupID, bool addHitPoint, bool fromOnStay)
        {
            if(logic.ghostMode) {
                return;
            }

            if(otherCollidableBullet.IgnoreShipCollisionCheck(this)) {
                return;
            }


            AddAttributeModifier(otherCollidableBullet.def.GetAttributeModifiersGroupByID(attributeGroupID));

            if(addHitPoint) {
                AddPointsOnHitToBulletWeaponOwner(otherCollidableBullet);
            }

            if(!fromOnStay) {
                if(logic.shipDef.Unpierceable){
                    otherCollidableBullet.DestroyBullet();
                }else {
                    otherCollidableBullet.CollidedWithShip();
                }
            }

            foreach(ShieldView item in _shields) {
                item.CollisionWithBullet(otherCollidableBullet);
            }

            if(!string.IsNullOrEmpty(logic.shipDef.HitSfx) && myTransform != null) {
                SyderRetroAudio.Self.PlaySound(logic.shipDef.HitSfx, myTransform.position);
            }

            if(!string.IsNullOrEmpty(logic.shipDef.HitGfx)) {
                AddHitPrefab(logic.shipDef.HitGfx, otherCollidableBullet.bulletGameObject);
            }

            if(!string.IsNullOrEmpty(otherCollidableBullet.def.HitGfx)) {
                AddHitPrefab(otherCollidableBullet.def.HitGfx, otherCollidableBullet.bulletGameObject);
            }
        }

        /// <summary>
        /// Applies the power-up's def to this ship, stops the power-up's logic when its def says
        /// so, and counts the pickup.
        /// </summary>
        protected virtual void hCollisionEnterWithPowerUp(PowerUpView otherCollidablePowerUp)
        {
            AddPowerUp(otherCollidablePowerUp.logic.def);
            if(otherCollidablePowerUp.logic.def.destroyOnHit) {
                ApplicationManager.Stop(otherCollidablePowerUp.logic);
            }
            SyderRetroStats.Self.LevelStatAdd("PlayerPowerUPsPicked",1);

            
        }

        /// <summary>
        /// First hostile contact between ships, skipped when either side is in ghost mode. The
        /// modifiers applied to this ship come from the other ship's def, so what a contact does to
        /// this ship is defined by the ship it ran into.
        /// </summary>
        protected virtual void hCollisionEnterWithShip(GenericViewShip otherCollidableShip)
        {
            if(logic.ghostMode || otherCollidableShip.logic.ghostMode) {
                return;
            }

            //COLLISIONENTER_VS_DIFFERENT
            AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG));		

            logic.attributes.GetAttribute("HitNumber").floatValue ++;

            BounceOnCollision(otherCollidableShip, 1);

            // This ship's hit effect is placed at the other ship and turned toward this one; the
            // other ship's effect is placed at this ship and keeps its loaded rotation, because
            // the vector from this ship to itself is zero.
            if(!string.IsNullOrEmpty(logic.shipDef.HitGfx)) {
                AddHitPrefab(logic.shipDef.HitGfx, otherCollidableShip.shipGameObject);
            }
            if(!string.IsNullOrEmpty(otherCollidableShip.logic.shipDef.HitGfx)) {
                AddHitPrefab(otherCollidableShip.logic.shipDef.HitGfx, this.shipGameObject);
            }
            
            _lastCollision = COLLIDERTYPE.SHIP;
            
            // PlayerBodyHits counts contacts by the player ship, recorded on the view that was
            // hit.
            if(otherCollidableShip is PlayerViewShip) {
                SyderRetroStats.Self.LevelStatAdd("PlayerBodyHits",1);
            }
        }

        /// <summary>
        /// A friendly ship contact applies the other ship's friendly modifiers and bounces, with no
        /// ghost-mode check, no hit count and no statistics.
        /// </summary>
        protected virtual void hCollisionEnterWithShipFriend(GenericViewShip otherCollidableShip)
        {
            AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_FRIENDLY_TAG));

            BounceOnCollision(otherCollidableShip, .5f);

            if(!string.IsNullOrEmpty(logic.shipDef.HitGfx)) {
                AddHitPrefab(logic.shipDef.HitGfx, otherCollidableShip.shipGameObject);
            }
            if(!string.IsNullOrEmpty(otherCollidableShip.logic.shipDef.HitGfx)) {
                AddHitPrefab(otherCollidableShip.logic.shipDef.HitGfx, this.shipGameObject);
            }
        }

        /// <summary>
        /// Continuing hostile ship contact: the other ship's stay modifiers apply and the ships are
        /// pushed apart again on each report.
        /// </summary>
        protected virtual void hCollisionStayWithShip(GenericViewShip otherCollidableShip)
        {
            if(logic.ghostMode || otherCollidableShip.logic.ghostMode) {
                return;
            }

            AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONSTAY_VS_DIFFERENT_TAG));

            BounceOnCollision(otherCollidableShip, 1);

        }

        protected virtual void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip)
        {
            AddAttributeModifier(otherCollidableShip.logic.shipDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONSTAY_VS_FRIENDLY_TAG));

            BounceOnCollision(otherCollidableShip, 1);
        }

        /// <summary>
        /// Awards score for a hit by a player-owned bullet unless the ship def sets
        /// DontAddPointsOnHit, using the bullet weapon's PointsOnHit attribute. With PointsOnHit
        /// 10, the level Points stat gains 10, and so does LifeUpCharge unless the level is a
        /// survival level.
        /// </summary>
        protected void AddPointsOnHitToBulletWeaponOwner(Bullet otherCollidableBullet)
        {
            WeaponLogic_Base weaponLogic = otherCollidableBullet.owner.logic;
            GenericLogicShip logicShip = otherCollidableBullet.owner.ownerShip.logic;

            // pointsOnHit is read from the weapon of each bullet that hits this ship.
            pointsOnHit = weaponLogic.attributes.GetAttribute("PointsOnHit");

            if(!logic.shipDef.DontAddPointsOnHit && logicShip is PlayerLogicShip) {
                // The stats are looked up once and cached; if Points is not found, the lookup is
                // tried again on the next hit.
                if(ownerShipPoints == null) {
                    ownerShipPoints = SyderRetroStats.Self.GetLevelStat("Points");
                    lifeUpCharge = SyderRetroStats.Self.GetLevelStat("LifeUpCharge");
                }
                if(ownerShipPoints!=null) {
                    ownerShipPoints.floatValue += pointsOnHit.floatValue;	
                    if(!LevelLogic.current.levelDef.Survival) {
                        lifeUpCharge.floatValue += pointsOnHit.floatValue;	
                    }	
                }
                
            }

            // Enemy ships pass the same PointsOnHit value to the player's bomb charge unless their
            // def sets DontChargeBombOnHit; this part does not check who owned the bullet.
            if(logic is EnemyLogicShip && !logic.shipDef.DontChargeBombOnHit) {
                ((EnemyLogicShip)logic).AddBombChargeToPlayer(pointsOnHit.floatValue);
            }

        }

        /// <summary>
        /// A null group does nothing; otherwise a new modifier is built from each def in the group
        /// and added to this ship's logic.
        /// </summary>
        protected void AddAttributeModifier(AttributeModifierGroupDef attributesModifiers)
        {
            if(attributesModifiers == null) {
                return;
            }
            foreach(AttributeModifierDef item in attributesModifiers.attributeModifierList) {
                new AttributeModifier_Base(item).AddToShip(logic);
            }
        }

        /// <summary>
        /// Each reference becomes a new weapon logic added to the ship, which builds its view
        /// through OnComponentAdd.
        /// </summary>
        protected void AddWeaponModifier(WeaponDefRef[] weapons)
        {
            if(weapons == null) {
                return;
            }

            foreach(WeaponDefRef item in weapons) {
                new WeaponLogic_Base(item.weaponDefFileName).AddToShip(logic);
            }
        }

        /// <summary>
        /// Each reference becomes a new shield logic added to the ship, which builds its view
        /// through OnComponentAdd.
        /// </summary>
        protected void AddShieldModifier(ShieldDefRef[] shields)
        {
            if(shields == null) {
                return;
            }

            foreach(ShieldDefRef item in shields) {
                new ShieldLogic_Base(item.shieldDefFileName).AddToShip(logic);
            }
        }
        
        /// <summary>
        /// True when at least one shield view is attached.
        /// </summary>
        public bool HasShields()
        {
            if(_shields == null) {
                return false;
            }
            return _shields.Count > 0;
        }

        /// <summary>
        /// Applies a power-up in this order: attribute modifiers from its enter group, weapons,
        /// shields, ramps, pick effect, localized message, then sound. The pick sound plays only
        /// when the def has no ramps, and an empty or null PickSfx falls back to powerup_gen.
        /// </summary>
        public void AddPowerUp(PowerUpDef powerUpDef)
        {
            //AttributeModifiers
            AddAttributeModifier(powerUpDef.GetAttributeModifiersGroupByID(AttributeModifierDef.COLLISIONENTER_VS_DIFFERENT_TAG));

            //Weapons
            AddWeaponModifier(powerUpDef.weaponRefs);

            //Shield
            AddShieldModifier(powerUpDef.shieldRefs);

            AddPowerUpRamp(powerUpDef.ramps);

            //Gfx external
            if(!string.IsNullOrEmpty(powerUpDef.PickGfx)) {
                AddHitPrefab(powerUpDef.PickGfx, shipGameObject);
            }

            //Message
            if(!string.IsNullOrEmpty(powerUpDef.Message) && shipGameObject!=null) {
                // The message is shown only while the ship object exists, with its text resolved
                // through Localization.
                PowerUpMessageScript.Create(Localization.Self.Get(powerUpDef.Message), 32, 2f, this);
            }

            //Sfx
            if(powerUpDef.ramps==null){
                string sfx = powerUpDef.PickSfx;
                if(sfx == null || sfx.Equals(string.Empty)) {
                    sfx = "powerup_gen";
                }			
			
                SyderRetroAudio.Self.PlaySound(sfx);
            }
        }

        /// <summary>
        /// Adds at most one ramp: the first entry, in array order, whose ShipID equals this ship's
        /// def ID or is the wildcard "*". For entries ["*", A] on ship A, the wildcard is taken and
        /// the A entry is never reached.
        /// </summary>
        protected void AddPowerUpRamp(PowerUpRampDef[] powerupRamps)
        {
            if(powerupRamps == null) {
                return;
            }
            PowerUpRamp_Base powerUpRamp = logic.powerUpRamp;
            string logicID = logic.Def.ID;

            foreach(PowerUpRampDef item in powerupRamps) {
                if(item.ShipID == logicID || item.ShipID == "*") {
                    powerUpRamp.AddRamp(item);
                    break; //First ramp for this ship
                }
            }
        }

        /// <summary>
        /// Shows floating text for a points change. The value shown is deltaPoint times mulPoint
        /// truncated toward zero, so 7.5 × 2 gives 15 and 3.9 × 1 gives 3. The scale grows with
        /// mulPoint and is then shrunk: from a prefab scale of 1, mulPoint 2 gives (1 + 0.2) × 0.45
        /// = 0.54 on each axis.
        /// </summary>
        public void hShowPoints(IGenericLogicShip logicShip, float deltaPoint, float mulPoint)
        {
            if(shipGameObject == null) {
                return;
            }

            string s = "" + (int)(deltaPoint*mulPoint);
            GameObject textObj = ResourcesManager.Self.LoadCommonPreafab("TextMovingUp");
            textObj.GetComponent<TextMesh>().text = s;

            textObj.transform.localScale += (Vector3.one / 10) * mulPoint;
            textObj.transform.localScale *= 0.45f;

            textObj.transform.position = myTransform.position;

        }

        /// <summary>
        /// Places the ship at the chunk's position plus the X and Z offsets, at height offset 0.
        /// </summary>
        public void SetPosition(string chunkID, string offsetX, string offsetZ)
        {
            SetPositionWithY(chunkID, offsetX, offsetZ, "0");
        }

        /// <summary>
        /// offsetX, HY and offsetZ map to x, y and z of the offset added to the chunk position,
        /// even though the height comes last in the parameter list.
        /// </summary>
        public void SetPositionWithY(string chunkID, string offsetX, string offsetZ, string HY)
        {
            // Offsets arrive as strings from scripts, written with a dot; bad input throws.
            myTransform.position = LevelView.current.GetChunkPositionByID(chunkID) +
                                    new Vector3(ScriptUtils.float_Parse(offsetX), ScriptUtils.float_Parse(HY), ScriptUtils.float_Parse(offsetZ));

        }

        public void MoveToChunkWithSpeed(string chunkID, string offsetX, string offsetY, string speedString)
        {
            MoveToChunkWithSpeedAndY(chunkID, offsetX, offsetY, speedString, "0");
        }

        /// <summary>
        /// Uses the logic's current speed, turned into text, as the target speed, so the move runs
        /// at the speed the ship already has.
        /// </summary>
        public void MoveToChunk(string chunkID, string offsetX, string offsetY)
        {
            MoveToChunkWithSpeed(chunkID, offsetX, offsetY, "" + logic.speed);
        }

        /// <summary>
        /// Cancels any running move first so that the new MoveToChunkScript is the only thing
        /// moving the ship; all numbers are parsed here, and the logic's speed at this moment is
        /// kept as originalSpeed.
        /// </summary>
        public void MoveToChunkWithSpeedAndY(string chunkID, string offsetX, string offsetY, string speedString, string depthVal)
        {
            StopAllMovements();

            MoveToChunkScript script = shipGameObject.AddComponent<MoveToChunkScript>();
            script.shipView = this;

            script.target_chunkID = chunkID;
            script.target_chunkID_offsetX = ScriptUtils.float_Parse(offsetX);
            script.target_chunkID_offsetY = ScriptUtils.float_Parse(offsetY);
            script.target_chunkID_depth = ScriptUtils.float_Parse(depthVal);

            script.originalSpeed = logic.speed;
            script.target_speed = ScriptUtils.float_Parse(speedString);
        }

        /// <summary>
        /// Removes the MoveToChunkScript and the three position easings; rotation scripts and
        /// easings are left alone. The easing fields are not cleared here.
        /// </summary>
        public void StopAllMovements()
        {
            MonoBehaviour.Destroy(shipGameObject.GetComponent<MoveToChunkScript>());
            if(easemx != null){
                EasingManager.removeEasing(easemx);
            }
            if(easemy != null){
                EasingManager.removeEasing(easemy);
            }
            if(easemz != null){
                EasingManager.removeEasing(easemz);
            }
        }

        /// <summary>
        /// Sets an absolute rotation at once; pitch, yaw and roll become the Euler x, y and z
        /// angles in degrees.
        /// </summary>
        public void SetRotation(string pitch, string yaw, string roll)
        {
            myTransform.rotation = Quaternion.Euler(ScriptUtils.float_Parse(pitch), ScriptUtils.float_Parse(yaw), ScriptUtils.float_Parse(roll));
        }

        /// <summary>
        /// Replaces any running rotation with a RotateToScript; only the duration is parsed here,
        /// and the three angles are handed over as text.
        /// </summary>
        public void RotateTo(string pitch, string yaw, string roll, string duration)
        {
            StopAllRotations();

            RotateToScript script = shipGameObject.AddComponent<RotateToScript>();
            script.shipView = this;

            script.duration = ScriptUtils.float_Parse(duration);
            script.yawString = yaw;
            script.pitchString = pitch;
            script.rollString = roll;

        }

        /// <summary>
        /// Per-axis tweens created by EaseMove (easem*) and EaseRotate (ease*), kept so that
        /// StopAllMovements and StopAllRotations can cancel them.
        /// </summary>
        private Easing easemx, easemy, easemz;
        private Easing easex, easey, easez;

        /// <summary>
        /// Moves the ship by a relative offset over duration with an in-out quintic curve, using
        /// three tweens of the same length that each write only their own axis. From position
        /// (0,0,5) with x 2, y 0 and z -1, x runs from 0 to 2 and z from 5 to 4. Only the z tween
        /// has a completion callback, which writes MOVETO_ENDED for the logic once.
        /// </summary>
        public void EaseMove(string x, string y, string z, string duration){
            StopAllMovements();

            float addx = ScriptUtils.float_Parse(x);
            float addy = ScriptUtils.float_Parse(y);
            float addz = ScriptUtils.float_Parse(z);
            float tduration = ScriptUtils.float_Parse(duration);
            Vector3 initPos = shipGameObject.transform.position;
            easemx = Easing.easeFloat(initPos.x,initPos.x+addx,tduration,EasingType.InOutQuintic,"shipViewMove")
            .setOnEasingProgressFloat((Easing es, float val) => {
                // A tween can outlive the ship; Unity's == reports a destroyed object as null, so
                // the callback then skips the write.
                if(shipGameObject != null){
                    shipGameObject.transform.position = new Vector3(val,shipGameObject.transform.position.y,shipGameObject.transform.position.z);
                }
            });

            easemy = Easing.easeFloat(initPos.y,initPos.y+addy,tduration,EasingType.InOutQuintic,"shipViewMove")
            .setOnEasingProgressFloat((Easing es, float val) => {
                if(shipGameObject != null){
                    shipGameObject.transform.position = new Vector3(shipGameObject.transform.position.x,val,shipGameObject.transform.position.z);
                }
            });

            easemz = Easing.easeFloat(initPos.z,initPos.z+addz,tduration,EasingType.InOutQuintic,"shipViewMove")
            .setOnEasingProgressFloat((Easing es, float val) => {
                if(shipGameObject != null){
                    shipGameObject.transform.position = new Vector3(shipGameObject.transform.position.x,shipGameObject.transform.position.y,val);
                }
            }).setOnEasingComplete(()=>{
                IEventManager evManager = ApplicationManager.Services.Get<IEventManager>();
                Debug.Log("Stop");
                evManager.WriteEvent(logic, "MOVETO_ENDED");
            });
        }



        /// <summary>
        /// Rotates by relative Euler angles in the same way: three tweens each write one angle and
        /// read the other two back from the current rotation, and only the z tween writes
        /// ROTATETO_ENDED.
        /// </summary>
        public void EaseRotate(string x, string y, string z, string duration){
            StopAllRotations();

            float addx = ScriptUtils.float_Parse(x);
            float addy = ScriptUtils.float_Parse(y);
            float addz = ScriptUtils.float_Parse(z);
            float tduration = ScriptUtils.float_Parse(duration);
            Vector3 initRota = shipGameObject.transform.rotation.eulerAngles;
            easex = Easing.easeFloat(initRota.x,initRota.x+addx,tduration,EasingType.InOutQuintic,"shipViewRotate")
            .setOnEasingProgressFloat((Easing es, float val) => {
                if(shipGameObject != null){
                    shipGameObject.transform.rotation = Quaternion.Euler(val,shipGameObject.transform.rotation.eulerAngles.y,shipGameObject.transform.rotation.eulerAngles.z);
                }
            });

            easey = Easing.easeFloat(initRota.y,initRota.y+addy,tduration,EasingType.InOutQuintic,"shipViewRotate")
            .setOnEasingProgressFloat((Easing es, float val) => {
                if(shipGameObject != null){
                    shipGameObject.transform.rotation = Quaternion.Euler(shipGameObject.transform.rotation.eulerAngles.x,val,shipGameObject.transform.rotation.eulerAngles.z);
                }							
            });

            easez = Easing.easeFloat(initRota.z,initRota.z+addz,tduration,EasingType.InOutQuintic,"shipViewRotate")
            .setOnEasingProgressFloat((Easing es, float val) => {
                if(shipGameObject != null){
                    shipGameObject.transform.rotation = Quaternion.Euler(shipGameObject.transform.rotation.eulerAngles.x,shipGameObject.transform.rotation.eulerAngles.y,val);
                }									
            }).setOnEasingComplete(()=>{
                IEventManager evManager = ApplicationManager.Services.Get<IEventManager>();
                evManager.WriteEvent(logic, "ROTATETO_ENDED");
            });
        }

        /// <summary>
        /// Replaces any running rotation with a LookAtScript aimed at the object of
        /// PlayerViewShip.current as it is at this call.
        /// </summary>
        public void LookAtPlayerShip(string rotationSpeedString, string duration)
        {
            StopAllRotations();

            LookAtScript script = shipGameObject.AddComponent<LookAtScript>();
            script.shipView = this;

            script.duration = ScriptUtils.float_Parse(duration);
            script.rotationSpeed = ScriptUtils.float_Parse(rotationSpeedString);

            script.target_gameObject = PlayerViewShip.current.shipGameObject;
        }

        /// <summary>
        /// Removes both rotation scripts and the three rotation easings; movement is left alone.
        /// </summary>
        public void StopAllRotations()
        {
            MonoBehaviour.Destroy(shipGameObject.GetComponent<RotateToScript>());
            MonoBehaviour.Destroy(shipGameObject.GetComponent<LookAtScript>());
            if(easex != null){
                EasingManager.removeEasing(easex);
            }
            if(easey != null){
                EasingManager.removeEasing(easey);
            }
            if(easez != null){
                EasingManager.removeEasing(easez);
            }
        }

        /// <summary>
        /// Spawns the named prefab at the ship's position and rotation under the same parent,
        /// copies the local scale only when there is a parent, and registers the prefab with the
        /// level for later cleanup. The ship itself stays as it is.
        /// </summary>
        public void ReplaceWithPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
        {
            GameObject go = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
            go.transform.position = myTransform.position;
            go.transform.rotation = myTransform.rotation;
            go.transform.parent = myTransform.parent;
            if(go.transform.parent != null) {
                go.transform.localScale = myTransform.localScale;
            }

            if(LevelView.current!=null && LevelView.current._objectsToDestroy!=null) {
                LevelView.current._objectsToDestroy.Add(go);
            }
            
        }

        /// <summary>
        /// Spawns the prefab as a child of the ship with zero local offset, no local rotation and
        /// unit local scale, so it follows the ship; these local values overwrite the pose set
        /// before reparenting.
        /// </summary>
        public void AttachPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
        {
            GameObject go = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
            go.transform.position = myTransform.position;
            go.transform.rotation = myTransform.rotation;
            go.transform.parent = myTransform.parent;
            if(go.transform.parent != null) {
                go.transform.localScale = myTransform.localScale;
            }


            go.transform.parent = myTransform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;

            if(LevelView.current!=null && LevelView.current._objectsToDestroy!=null) {
                LevelView.current._objectsToDestroy.Add(go);
            }
        }

        /// <summary>
        /// Like AttachPrefab, but the ship object is also passed with false to
        /// SetGameObjectRendererRecursive before the prefab is parented.
        /// </summary>
        public void AddPrefab(string Prefabs_ViewEnemyShips_SpecialStates_prefabname)
        {
            GameObject go = ResourcesManager.Self.LoadViewEnemyShipPreafab(Prefabs_ViewEnemyShips_SpecialStates_prefabname);
            go.transform.position = myTransform.position;
            go.transform.rotation = myTransform.rotation;
            go.transform.parent = myTransform.parent;
            if(go.transform.parent != null) {
                go.transform.localScale = myTransform.localScale;
            }

            // This runs while the new prefab is not yet a child of the ship object, so the call
            // does not reach the prefab.
            GameObjectFactory.SetGameObjectRendererRecursive(_shipGameObject, false);

            go.transform.parent = myTransform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = Vector3.one;

            if(LevelView.current!=null && LevelView.current._objectsToDestroy!=null) {
                LevelView.current._objectsToDestroy.Add(go);
            }
        }

        /// <summary>
        /// Loads the explosion effect and places it, with no parent, at the last position recorded
        /// by Update, registering it with the level for cleanup; a prefab that does not load is
        /// skipped.
        /// </summary>
        public void AddExplosionPrefab(string prefabName)
        {
            GameObject go = ResourcesManager.Self.LoadCommonPreafab(prefabName);
            if(go == null) {
                return;
            }

            go.transform.position = _lastPos3D;

            if(LevelView.current!=null && LevelView.current._objectsToDestroy!=null) {
                LevelView.current._objectsToDestroy.Add(go);
            }
        }

        /// <summary>
        /// Places a hit effect at parentGo, turned to look from parentGo toward this ship. When
        /// parentGo is this ship's own object the vector is zero and the loaded rotation is kept,
        /// because LookRotation needs a non-zero direction.
        /// </summary>
        public void AddHitPrefab(string prefabName, GameObject parentGo)
        {
            GameObject go = ResourcesManager.Self.LoadCommonPreafab(prefabName);
            if(go == null) {
                return;
            }

            if(parentGo == null) {
                return;
            }
            if(shipGameObject == null) {
                return;
            }
            
            go.transform.position = parentGo.transform.position;

            Vector3 v = (shipGameObject.transform.position-parentGo.transform.position);

            if(v.magnitude != 0) {
                go.transform.rotation = Quaternion.LookRotation(v);
            }
        }

        /// <summary>
        /// Plays a clip on the legacy Animation component of the ship object; nothing happens once
        /// the object is gone.
        /// </summary>
        public void PlayAnimation(string animationName)
        {
            if(shipGameObject == null) {
                return;
            }
            shipGameObject.animation.Play(animationName);
        }

        /// <summary>
        /// When the def gives a positive KeepShipGODuringExplosionGfx, leaves a copy of the ship
        /// behind. The movement, formation, shooting, minimap, collision and fade scripts and the
        /// collider are removed from the copy, an AutoDestroyScript is given that value as its
        /// duration, and a material float on the copy is set to 0.
        /// </summary>
        public void CreateACloneAndAddPrefabAsChild()
        {

            if(logic.shipDef.KeepShipGODuringExplosionGfx>0) {

                GameObject cloneGO = MonoBehaviour.Instantiate(shipGameObject) as GameObject;
                MonoBehaviour.Destroy(cloneGO.GetComponent<CPUMover>());
                MonoBehaviour.Destroy(cloneGO.GetComponent<FormationScript>());
                MonoBehaviour.Destroy(cloneGO.GetComponent<CPUShooter>());
                MonoBehaviour.Destroy(cloneGO.GetComponent<MiniMapViewerScript>());
                MonoBehaviour.Destroy(cloneGO.GetComponent<ColliderScript>());
                MonoBehaviour.Destroy(cloneGO.GetComponent<InOutScript>());
                MonoBehaviour.Destroy(cloneGO.collider);
                AutoDestroyScript autoDestroyScript = cloneGO.AddComponent<AutoDestroyScript>();
                autoDestroyScript.duration = logic.shipDef.KeepShipGODuringExplosionGfx;

                GameObjectFactory.SetGameObjectMaterialFloatRecursive(cloneGO, "_Sbrillume", 0);

            }
        }

        private List<string> _alreadyEnterChunk = new List<string>();
        private List<string> _alreadyExitChunk = new List<string>();
        /// <summary>
        /// Per chunk id, 0 while the ship is counted as outside and 1 while it is counted as
        /// inside; the Always methods flip the value so each crossing is reported once.
        /// </summary>
        private Dictionary<string, int> _chunkState = new Dictionary<string, int>();

        /// <summary>
        /// Returns false for an id listed in _alreadyEnterChunk; otherwise it defers to
        /// EnterInChunkAlways.
        /// </summary>
        public bool EnterInChunk(string id)
        {
            if(_alreadyEnterChunk.Contains(id)) {
                return false;
            }
            return EnterInChunkAlways(id);
        }

        /// <summary>
        /// Edge detector for entering: true only on the first call that finds the ship inside after
        /// it was counted as outside. Trace: a first call inside with no state sets 0, returns true
        /// and stores 1; further calls inside return false until ExitFromChunkAlways records an
        /// exit. An unknown id or a missing ship object returns false without a report.
        /// </summary>
        public bool EnterInChunkAlways(string id)
        {
            if(shipGameObject == null) {
                return false;
            }
            if(!LevelView.current.chunks.ContainsKey(id)) {
                return false;
            }
            ChunkView chunk = LevelView.current.chunks[id];

            if(chunk.IsInside(myTransform.position)) {
                if(!_chunkState.ContainsKey(id)) {
                    _chunkState[id] = 0;
                }

                bool ret = false;
                if(_chunkState[id] == 0) {
                    ret = true;
                    _chunkState[id] = 1;
                }

                return ret;
            }

            return false;
        }

        /// <summary>
        /// Returns false for an id listed in _alreadyExitChunk; otherwise it defers to
        /// ExitFromChunkAlways.
        /// </summary>
        public bool ExitFromChunk(string id)
        {
            if(_alreadyExitChunk.Contains(id)) {
                return false;
            }

            return ExitFromChunkAlways(id);
        }

        /// <summary>
        /// Edge detector for leaving. An id never seen before starts at 1 here, so the first call
        /// made while outside returns true even if the ship was never inside; after that, it
        /// returns true only once for each exit that follows an entry.
        /// </summary>
        public bool ExitFromChunkAlways(string id)
        {
            if(shipGameObject == null) {
                return false;
            }
            // A missing id is reported, and the ship counts as not having exited it.
            if(!LevelView.current.chunks.ContainsKey(id)) {
                ScriptManager.Error("chunk with id=" + id + " not found");
                return false;
            }
            ChunkView chunk = LevelView.current.chunks[id];

            if(!chunk.IsInside(myTransform.position)) {
                if(!_chunkState.ContainsKey(id)) {
                    _chunkState[id] = 1;
                }

                bool ret = false;
                if(_chunkState[id] == 1) {
                    ret = true;
                    _chunkState[id] = 0;
                }

                return ret;
            }

            return false;
        }

        public IMover GetCurrentMover()
        {
            // A CPU mover takes priority; otherwise the user mover is used (either kind), or null
            // if there is none.
            CPUMover mover = shipGameObject.GetComponent<CPUMover>();
            if(mover != null) {
                return mover;
            }

            UserShipMover userMover = shipGameObject.GetComponent<UserShipMover>();
            if(userMover == null) {
                return shipGameObject.GetComponent<UserShipMover_selveza>();
            }
            return userMover;
        }
        /// <summary>
        /// Pushes two touching ships apart with a one-dimensional elastic collision along the line
        /// between their centres in the XZ plane. The perpendicular part of each velocity is kept,
        /// and the normal part comes from the elastic formulas using Mass (default 1). The bounce
        /// is skipped when either def sets IgnoreBounce, when this ship's mover is missing or a
        /// CPUMover_Fixed, or when the other ship has no mover.
        /// </summary>
        protected virtual void BounceOnCollision(GenericViewShip otherCollidableShip, float mul)
        {
            if(logic.shipDef.IgnoreBounce || otherCollidableShip.logic.shipDef.IgnoreBounce) {
                return;
            }

            IMover mover1 =  GetCurrentMover();
            IMover mover2 =  otherCollidableShip.GetCurrentMover();


            if(mover1 == null || mover1 is CPUMover_Fixed) {
                return;
            }
            if(mover2 == null) {
                return;
            }
            Vector2 P1 = new Vector2(myTransform.position.x, myTransform.position.z);
            Vector2 P2 = new Vector2(otherCollidableShip.myTransform.position.x, otherCollidableShip.myTransform.position.z);

            // normal points from the other ship toward this one, so vf1 is pushed along it and vf2
            // against it.
            Vector2 normal = (P1-P2);
            float length = normal.magnitude;
            normal.Normalize();
            Vector2 normalPerp = new Vector2(normal.y, -normal.x);

            //avoid div by ceros
            if(length == 0) {
                // Coincident centres give no direction, so the other ship is nudged 0.01 along x
                // and this bounce is skipped; the next report then has a usable normal.
                otherCollidableShip.myTransform.position += new Vector3(0.01f,0,0);
                return;
            }

            float m1 = logic.attributes.GetFloat("Mass",1f);
            float m2 = otherCollidableShip.logic.attributes.GetFloat("Mass",1f);

            float total = m1+m2;


            Vector2 v1 = mover1.SpeedVector;
            Vector2 v2 = mover2.SpeedVector;

            Vector2 v1n = normal * Vector2.Dot(v1, normal);
            Vector2 v1p = normalPerp * Vector2.Dot(v1, normalPerp);

            Vector2 v2n = normal * Vector2.Dot(v2, normal);
            Vector2 v2p = normalPerp * Vector2.Dot(v2, normalPerp);

            // Only the magnitudes of the normal parts are used, so each result points along plus
            // or minus normal whatever the incoming directions. With equal masses, this ship's
            // normal speed 3 and the other's 0, vf1 gets 0·3 + 1·0 = 0 along the normal and vf2
            // gets -(0·0 + 1·3) = -3, which the cap below cuts to length 2.
            Vector2 vf1 = v1p + normal * ( (m1 - m2)/(total)*v1n.magnitude + (2f*m2/total)*v2n.magnitude );

            // The player's result is reversed as a whole, perpendicular part included.
            if(this is PlayerViewShip) {
                vf1 = -vf1;
            }

            Vector2 vf2 = v2p - normal * ( (m2 - m1)/(total)*v2n.magnitude + (2f*m1/total)*v1n.magnitude);

            // Both pushes are capped at length 2 before they are applied as extra force on the
            // movers.
            if(vf1.magnitude > 2) {
                vf1 = vf1.normalized * 2;
            }
            if(vf2.magnitude > 2) {
                vf2 = vf2.normalized * 2;
            }

            mover1.ExtraForce(new Vector3(vf1.x, 0, vf1.y) * 1f);
            mover2.ExtraForce(new Vector3(vf2.x, 0, vf2.y) * 1f);

            // Debug drawing only: a one-second ray along this ship's applied push, plus a red
            // cross at the position of any non-player ship.
            if(SyderRetroGame.DEBUG) {
                Color color = Color.blue;
                if(this is PlayerViewShip) {
                    color = Color.green;
                }else {
                    Debug.DrawRay(shipGameObject.transform.position, Vector3.forward*10f, Color.red,1f);
                    Debug.DrawRay(shipGameObject.transform.position, Vector3.back*10f, Color.red,1f);
                    Debug.DrawRay(shipGameObject.transform.position, Vector3.left*10f, Color.red,1f);
                    Debug.DrawRay(shipGameObject.transform.position, Vector3.right*10f, Color.red,1f);
                }
                Debug.DrawRay(shipGameObject.transform.position, new Vector3(vf1.x, 0, vf1.y).normalized*100f, color,1f);
            }
        }
    }
}
