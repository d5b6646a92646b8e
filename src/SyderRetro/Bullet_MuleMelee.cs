/*
 * Spawns a randomly scaled and rotated asteroid that flies forward while its speed factor follows
 * _lifeTime, and that may steer toward its owner's ship for a limited time. InitializeOwner reads
 * from the owner's logic whether steering is endless and how long it lasts. Move steers only when
 * it is not endless and _duration is under that limit. Update keeps running after deactivation
 * while the updater is enabled, and the bullet destroys itself once _duration passes ten seconds.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_MuleMelee : Bullet
{
    protected Transform _child;
    /// <summary>
    /// Seconds since Activate, advanced in Move; once past 10, Update destroys the bullet.
    /// </summary>
    protected float _duration;
    protected GameObject _target;
    /// <summary>
    /// When true, Move never steers; InitializeOwner overwrites it from the owner's logic.
    /// </summary>
    protected bool _infinite = true;
    protected float _maxDuration = 1f;
    public Bullet_MuleMelee()
    {
        
    }

       public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
            _lifeTime = 10.2f;
        }
       protected virtual void CreateGameObjects()
       {
           CreateGameObjectFromSinglePrefab("Asteroid");
           _child = _bulletGO.transform.FindChild("Asteroid");
           // All three axes grow by the same random amount between -0.1 and 0.5.
           _child.localScale += Vector3.one * Random.Range(-0.1f,0.5f);
           _child.localRotation = Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
       }

        public override void Update()
        {
            if (_active)
                updater.enabled = true;
            // Returns only when both the bullet and its updater are off, so an inactive bullet
            // with a live updater still moves.
            if (!_active && !updater.enabled)
                return;
            Move();
            _lifeSpan = 30f;
            base.Update();
            if (_duration > 10f)
                DestroyByDuration();
        }


       protected override void DestroyByDuration()
       {
           _mustDestroy = true;
           DestroyBullet();
       }

        protected virtual void Move()
        {
            if (_target == null)
                FindTarget();
            _duration += Time.deltaTime;
            
            if (_target != null && !_infinite && _duration < _maxDuration)
            {
                Vector3 pos = _target.transform.position;
                // Aims ahead only when the owner is the current player ship, offsetting the point
                // by 25 × the mover's speed vector, with its y part applied to world z.
                if (owner.ownerShip.shipGameObject == PlayerViewShip.current.shipGameObject)
                { 
                    Vector2 speedV = PlayerViewShip.current.GetCurrentMover().SpeedVector;
                    pos.x += speedV.x * 25;
                    pos.z += speedV.y * 25;
                }
                Quaternion targetRot = Quaternion.LookRotation(pos - _bulletGO.transform.position);
                // Turn rate follows _lifeTime: at 4 the slerp factor is 5 × frame time, and at 10
                // it is 11 ×.
                _bulletGO.transform.rotation = Quaternion.Slerp(_bulletGO.transform.rotation, targetRot, Time.deltaTime * (1 + _lifeTime));
            }
            // Sideways and upward drift use plain speed, while forward motion uses _lifeTime +
            // 0.4, e.g. 10.4 × speed at _lifeTime 10 and 4.4 × at 4.
            _bulletGO.transform.Translate(speed * Time.deltaTime * 1, speed * Time.deltaTime * 1, speed * Time.deltaTime * (_lifeTime + 0.4f));
        }
        protected override void UpdateLifeTime()
        {
            // Counts down but stays within 4..10: the 10.2 from Initialize becomes 10, and the 0
            // set in Activate becomes 4 on the first call.
            _lifeTime = Mathf.Clamp(_lifeTime -= Time.deltaTime, 4, 10);
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_MuleMelee>(this);
        }

        protected override void CheckInScreen()
        {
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
            _child.renderer.enabled = true;
            _bulletGO.active = true;
            _bulletGO.SetActiveRecursively(true);
            _lifeTime = 0;
            _duration = 0;
            _mustDestroy = false;
        }
        protected override void InitializeOwner()
        {
            FindTarget();
            _infinite = owner.logic.isInfinite;
            _maxDuration = owner.logic.duration;
            base.InitializeOwner();
        }

        protected void FindTarget()
        {
            // The target is the owner's own ship object.
            _target = owner.ownerShip.shipGameObject;
        }

        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            _child.renderer.enabled = false;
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
        }
        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
    }
