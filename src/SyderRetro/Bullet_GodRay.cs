/*
 * Drives a ray bullet that slides along its local negative x axis at its speed, with a separate
 * effect object spawned on each muzzle flash. MuzzleFlash removes any earlier effect, then places
 * a new one at the bullet's local position and rotation and gives its script the bullet's current
 * speed.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_GodRay : Bullet
    {
        /// <summary>
        /// Effect object from the latest MuzzleFlash; the next MuzzleFlash destroys and replaces
        /// it.
        /// </summary>
        protected GameObject _fxGO;

        public Bullet_GodRay()
        {
        }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("GodRay");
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
            // Moves along negative local x rather than forward along z, at speed units per second.
            _bulletGO.transform.Translate(-speed * Time.deltaTime, 0, 0);
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_GodRay>(this);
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
        }
        public override void MuzzleFlash()
        {
            base.MuzzleFlash();
            // Destroys the earlier effect first, so each bullet holds at most one.
            if (_fxGO != null)
                GameObject.Destroy(_fxGO);
            _fxGO = ResourcesManager.Self.LoadViewBulletPreafab("GodRayFX");
            _fxGO.transform.localPosition = _bulletGO.transform.localPosition;
            _fxGO.transform.localRotation = _bulletGO.transform.localRotation;
            // The script receives the speed value as it is at flash time; later speed changes are
            // not passed on.
            _fxGO.AddComponent<GodRayFxScript>().speed = speed;
        }
        /// <summary>
        /// Empty override: touching a ship triggers nothing extra in this class.
        /// </summary>
        public override void CollidedWithShip()
        {
        }
        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
}
