/*
 * Standard grey bullet that moves forward along its local z axis at a constant speed. Activate
 * makes it visible and collidable and zeroes its lifetime. Release reverses this by hiding it and
 * disabling the collider, which lets the factory pool hold it until the next activation.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_GrayStandardBullet : Bullet
{
    public Bullet_GrayStandardBullet()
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
            // Inactive bullets neither move nor run the base update.
            if (!_active)
                return;
            Move();
            base.Update();
        }

        protected virtual void Move()
        {
            // Distance per frame is speed × frame time, e.g. 50 × 0.016 = 0.8 units.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
        }

        public override void ReleaseBullet()
        {
            // Pooled under Bullet_GrayStandardBullet in BulletFactory.
            BulletFactory.Self.ReleaseBullet<Bullet_GrayStandardBullet>(this);
        }

        protected override void CreateCollider()
        {
            // The null check keeps repeated calls from stacking extra ColliderScript components.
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
