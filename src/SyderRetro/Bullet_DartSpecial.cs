/*
 * Keeps a bullet pinned to its shooter's position every frame, with a two-second lifespan and ship
 * hits counted only during part of its animation. Activate arms the bullet and attaches a new
 * shield to the current player ship. Between UpdateShooter and Release, the owner's UserShipMover
 * has its flip flag cleared, so the ship does not flip while the bullet is attached. Collision
 * checks skip ships just beyond the horizontal screen edges and any hit outside the 0.3 to 2
 * second window.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_DartSpecial : Bullet
{
    protected GameObject _fxGO;

    /// <summary>
    /// Seconds since Activate; reset in Activate and Release, and read by IgnoreShipCollisionCheck
    /// to open the hit window.
    /// </summary>
    protected float _animationTimer;
    /// <summary>
    /// Pixels past each horizontal screen edge within which ships are still checked for hits.
    /// </summary>
    protected float _screenOutBorder = 10f;
    public Bullet_DartSpecial()
    {
    }

        public override void Initialize()
        {
            CreateGameObjects();
            base.Initialize();
        }
        protected virtual void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("DartSpecial");
        }

        public override void Update()
        {
            if (!_active)
                return;
            Move();
            _animationTimer += Time.deltaTime;
            // Rewritten to 2 every frame, so any other value set on _lifeSpan lasts at most until
            // the next update.
            _lifeSpan = 2f;
            base.Update();
        }

        protected virtual void Move()
        {
            // Each guard leaves the bullet where it is when the shooter or its transform is
            // missing.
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
            BulletFactory.Self.ReleaseBullet<Bullet_DartSpecial>(this);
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
            // Each activation builds a new shield and attaches it to the current player ship's
            // logic.
            new ShieldLogic_Base("Shield_DartBomb").AddToShip(PlayerViewShip.current.logic);
            _lifeTime = 0;
            _animationTimer = 0;
            _mustDestroy = false;
        }
       public override void UpdateShooter()
        {
            base.UpdateShooter();
            // Stops the owner's ship from flipping while this bullet follows it; Release sets the
            // flag back to true.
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
        /// Empty override, so no screen check runs for this bullet while it follows the shooter.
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

            // Only a UserShipMover has this flag; any other mover is left unchanged.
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
            // With an 800-pixel-wide screen, a ship at x = 805 is still checked, but one at x =
            // 811 or x = -11 is ignored.
            if (pos.x < -_screenOutBorder || pos.x > Screen.width + _screenOutBorder)
                return true;
            // Hits count only from 0.3 to 2 seconds: at 0.2 s or 2.1 s the ship is ignored, and at
            // 1.0 s it is checked.
            if (_animationTimer < 0.3f || _animationTimer > 2)
                return true;

            return false;
        }
        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
    }
