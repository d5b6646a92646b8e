/*
 * Straight-flying bullet that advances along its local z axis at speed units per second, using the
 * grey standard prefab. Activate shows it, enables its collider and clears the lifetime and
 * destroy flag. Release hides it and turns the collider off, so a pooled instance stays inert
 * until it is activated again.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_GraySphereDroneBullet : Bullet
    {
        public Bullet_GraySphereDroneBullet()
        {
        }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_grey_standard");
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
            // Frame-rate independent motion: at speed 100 and a 0.02 s frame, it moves 2 units.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
        }

        public override void ReleaseBullet()
        {
            // Returns this instance to BulletFactory under its own type.
            BulletFactory.Self.ReleaseBullet<Bullet_GraySphereDroneBullet>(this);
        }

        protected override void CreateCollider()
        {
            // Adds the ColliderScript only once, so a reused instance keeps the same script,
            // linked back to this bullet.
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
            Show();
            _bulletGO.collider.enabled = true;
            _lifeTime = 0;
            _mustDestroy = false;
        }

        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            Hide();
            _bulletGO.collider.enabled = false;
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
