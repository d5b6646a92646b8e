/*
 * Moves a bullet onto its shooter's position every frame, keeps its lifespan at two seconds, and
 * registers ship hits only inside a timed window. From UpdateShooter until Release, the owner's
 * UserShipMover has its flip flag cleared; Release sets it back to true. No shield is added on
 * activation. Hits count only between 0.6 and 1.7 seconds after Activate, and ships just beyond
 * the horizontal screen edges are skipped.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_EnemySpecial : Bullet
{
    protected GameObject _fxGO;

    /// <summary>
    /// Seconds since Activate; both Activate and Release zero it, and it gates hits in
    /// IgnoreShipCollisionCheck.
    /// </summary>
    protected float _animationTimer;
    /// <summary>
    /// Horizontal margin in pixels outside the screen where ships still take part in hit checks.
    /// </summary>
    protected float _screenOutBorder = 10f;
    public Bullet_EnemySpecial()
    {
    }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("c4b_DoorBeam");
        }

        public override void Update()
        {
            if (!_active)
                return;
            Move();
            _animationTimer += Time.deltaTime;
            // Written as 2 on every active frame, so the lifespan cannot be changed from outside
            // for longer than one frame.
            _lifeSpan = 2f;
            base.Update();
        }

        protected virtual void Move()
        {
            // If the shooter or its transform is gone, the bullet stays at its last position.
            if (shooter == null)
                return;
            if (shooter.transform == null)
                return;
            if (shooter.transform.transform == null)
                return;

            _bulletGO.transform.position = shooter.transform.transform.position;
        }

        protected override void DestroyByDuration()
        {
            _mustDestroy = true;
            DestroyBullet();
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_EnemySpecial>(this);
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
            _bulletGO.collider.enabled = true;
            _bulletGO.animation.enabled = true;
            _lifeTime = 0;
            _animationTimer = 0;
            _mustDestroy = false;
        }
       public override void UpdateShooter()
        {
            base.UpdateShooter();
            // Clears the owner's flip flag while this bullet is tied to the ship; Release restores
            // it.
            SetOwnerShipFlip(false);
        }
        public override void Release()
        {
            base.Release();
            updater.enabled = false;
            _bulletGO.active = false;
            _bulletGO.SetActiveRecursively(false);
            _bulletGO.collider.enabled = false;
            _bulletGO.animation.enabled = false;
            _animationTimer = 0;
            SetOwnerShipFlip(true);
        }

        /// <summary>
        /// Empty override: no screen check runs for this bullet.
        /// </summary>
        protected override void CheckInScreen()
        {
        }
        protected void SetOwnerShipFlip(bool val)
        {
            if (shooter == null)
                return;
            if (shooter.transform == null)
                return;
            if (shooter.transform.transform == null)
                return;

            // The flag is set only when the owner's current mover is a UserShipMover.
            IMover mover = shooter.weaponOwner.ownerShip.GetCurrentMover();
            if (mover is UserShipMover)
                ((UserShipMover)mover).flipFlag = val;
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
        }
        public override void CollidedWithShip()
        {
        }
        public override bool IgnoreShipCollisionCheck(GenericViewShip collidedShip)
        {
            Vector2 pos = (Vector2)collidedShip.pos2D;
            // On a 1024-pixel screen, a ship at x = 1030 is checked, while x = 1035 or x = -12 is
            // skipped.
            if (pos.x < -_screenOutBorder || pos.x > Screen.width + _screenOutBorder)
                return true;
            // Narrower window than the timer alone suggests: 0.5 s and 1.8 s are ignored, 1.0 s is
            // checked.
            if (_animationTimer < 0.6f || _animationTimer > 1.7f)
                return true;

            return false;
        }
        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
    }
