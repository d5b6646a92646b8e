/*
 * Homing torpedo that first takes its shooter's heading, then turns toward a chosen enemy ship
 * once a drive delay runs out. FindTarget runs when the owner is set and again whenever no target
 * is held. It prefers a random eligible ship within seekDistance, and otherwise takes the nearest
 * eligible ship in any of the level's waves. SetStartPosition reloads the drive delay and turn
 * rate from the bullet's attributes, so those values apply from positioning onward.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_Seeker : Bullet
{
    protected GameObject _target;
    /// <summary>
    /// Lets Move copy the shooter's heading only once per activation; Activate sets it again.
    /// </summary>
    protected bool _defaultDirectionFlag = true;
    public float seekDistance = 160f;
    /// <summary>
    /// Seconds before homing starts; Move counts it down, and SetStartPosition replaces it.
    /// </summary>
    private float driveTime = 1.0f;
    private float turnSpeed = 15f;
    

    public Bullet_Seeker()
    {
    }
       public override void Initialize()
       {
           CreateGameObjects();
           base.Initialize();
       }
       protected virtual void CreateGameObjects()
       {
           CreateGameObjectFromSinglePrefab("Torpedo2");
       }

        public override void Update()
        {
            if (!_active)
                return;
            Move();

            base.Update();
        }

        protected virtual void Move()
        {
            if (_target == null)
                FindTarget();

            driveTime -= Time.deltaTime;

            // Homing needs both a target and an expired delay; until then, the else branch can
            // align the bullet once.
            if (_target != null && driveTime <= 0)
            {
                Quaternion targetRot = Quaternion.LookRotation(_target.transform.position - _bulletGO.transform.position);
                _bulletGO.transform.rotation = Quaternion.Slerp(_bulletGO.transform.rotation, targetRot, Time.deltaTime * turnSpeed);
            }
            else
                if (shooter.transform != null  &&  _defaultDirectionFlag == true)
            {
                    _bulletGO.transform.rotation = shooter.transform.rotation;
                    // The shooter's rotation is turned 90 degrees about y to give the bullet's
                    // travel direction.
                    _bulletGO.transform.Rotate(0, 90, 0);
                    _defaultDirectionFlag = false;
               }
            
            // Forward speed scales with _lifeTime + 0.4, so right after Activate zeroes _lifeTime
            // it moves at 0.4 × speed.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime * (_lifeTime + 0.4f));
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_Seeker>(this);
        }

        protected override void CreateCollider()
        {
            if (_colliderScript == null)
            {
                _colliderScript = _bulletGO.AddComponent<ColliderScript>();
                _colliderScript.collidable = this;
            }
        }

        public override void Activate()
        {
            base.Activate();
            updater.enabled = true;
            _bulletGO.active = true;
            _bulletGO.SetActiveRecursively(true);
            _lifeTime = 0;
            _mustDestroy = false;
            _defaultDirectionFlag = true;
        }
        protected override void InitializeOwner()
        {
            FindTarget();
            base.InitializeOwner();
        }

        protected virtual void FindTarget()
        {
            System.Collections.Generic.List<GenericViewShip> targets = new System.Collections.Generic.List<GenericViewShip>();
            
            // Without an owner ship object there is no reference point, and the current target
            // stays as it is.
            if (owner.ownerShip.shipGameObject == null)
                return;

            float minDistance = float.MaxValue;
            GenericViewShip target = null;
            Vector3 currPos = owner.ownerShip.shipGameObject.transform.position;
            System.Collections.Generic.List<WaveLogic> waves = LevelLogic.current.waves;
            foreach (WaveLogic wave in waves)
            {
                foreach (GenericViewShip ship in wave.view.shipViews)
                {
                    if (ship.shipGameObject == null)
                        continue;
                    float distance = (currPos - ship.shipGameObject.transform.position).magnitude;
                    // Candidates for the random pick must be within seekDistance, not in ghost
                    // mode, not ignored, not friendly, and targetable.
                    if(distance<=seekDistance)
                        if (ship.logic.ghostMode == false && ship.logic.shipDef.ignore == false)
                            if (!(ship is FriendlyViewShip))
                                if (ship.logic.shipDef.Targetable)
                                    targets.Add(ship);
                    // The nearest-ship fallback applies the same filters but has no distance
                    // limit.
                    if (distance < minDistance)
                        if (ship.logic.ghostMode == false && !(ship is FriendlyViewShip))
                            if (ship.logic.shipDef.ignore == false && ship.logic.shipDef.Targetable)
                            {
                                target = ship;
                                minDistance = distance;
                            }
                }
            }
            if (targets.Count > 0)
            {
                // With ints, Random.Range excludes the upper bound, so the index stays inside the
                // list.
                int index = Random.Range(0, targets.Count);
                _target = targets[index].shipGameObject;
            }
            else
            if (target != null)
                _target = target.shipGameObject;
        }

        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            _bulletGO.active = false;
            _bulletGO.SetActiveRecursively(false);
        }

        public override void SetStartRotation(Quaternion rotation)
        {
            _bulletGO.transform.localRotation = rotation;
        }

        public override void SetStartPosition(Vector3 position)
        {
            _bulletGO.transform.localPosition = position;
            // Attribute values replace the field initializers: with no TurnSpeed attribute, the
            // turn rate becomes 3, not the initial 15.
            driveTime = attributes.GetFloat("DriveTime", 1.0f);
            turnSpeed = attributes.GetFloat("TurnSpeed", 3f);
        }
        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
    }
