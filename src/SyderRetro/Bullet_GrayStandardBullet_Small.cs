/*
 * Smaller grey bullet that uses its own prefab but otherwise flies straight along local z at speed
 * units per second. Show with collider on and Hide with collider off bracket each use between
 * Activate and Release, and the lifetime and destroy flag are zeroed on every activation.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_GrayStandardBullet_Small : Bullet
{
    public Bullet_GrayStandardBullet_Small()
    {
    }
        
        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("bullet_grey_standard_small");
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
            // At speed 200 and a 0.01 s frame, it advances 2 units along local z.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
        }

        public override void ReleaseBullet()
        {
            // Hands the instance back to BulletFactory under the small-bullet type.
            BulletFactory.Self.ReleaseBullet<Bullet_GrayStandardBullet_Small>(this);
        }

        protected override void CreateCollider()
        {
            // Creates and links the ColliderScript once; later calls leave the existing script in
            // place.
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
