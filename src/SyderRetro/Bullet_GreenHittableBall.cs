/*
 * Green ball bullet that flies straight ahead on its local z axis at speed units per second.
 * Activation shows it and enables its collider, and release hides it and disables the collider.
 * Each activation also zeroes the lifetime and destroy flag, so a recycled ball starts fresh.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_GreenHittableBall : Bullet
    {
        public Bullet_GreenHittableBall()
        {
        }
        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_green_hittable_ball");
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
            // Motion scales with frame time: speed 30 over a 0.1 s frame gives 3 units.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
        }

        public override void ReleaseBullet()
        {
            // Returns the ball to BulletFactory under Bullet_GreenHittableBall.
            BulletFactory.Self.ReleaseBullet<Bullet_GreenHittableBall>(this);
        }

        protected override void CreateCollider()
        {
            // A ColliderScript is added only on the first call, and its collidable field points
            // back at this bullet.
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
