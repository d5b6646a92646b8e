/*
 * Enemy homing bullet that aims at the player or at friendly ships rather than at enemies. It
 * declares its own seekDistance, driveTime and turnSpeed fields, which hide the base ones, and its
 * FindTarget, Move and SetStartPosition overrides read these, so seeking uses a 90-unit radius.
 * Move steers after the drive delay at a constant speed, without the base heading copy. Any
 * failure during target search logs the error and destroys the bullet.
 */
using System;
using UnityEngine;

namespace SyderRetro
{
    public class Bullet_SeekerEnemy : Bullet_Seeker
    {
        public float seekDistance = 90f;

        private float driveTime = 1.0f;
        private float turnSpeed = 3f;

        public Bullet_SeekerEnemy()
        {
        }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("DeathBloom");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_SeekerEnemy>(this);
        }

        protected override void FindTarget()
        {
            // The list starts with the current player ship, so it is never empty and the random
            // pick below is always the branch taken.
            var targets = new System.Collections.Generic.List<GenericViewShip> {PlayerViewShip.current};

            try
            {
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
                        if (distance <= seekDistance)
                            if (ship.logic.ghostMode == false && ship.logic.shipDef.ignore == false)
                                if ((ship is FriendlyViewShip) || (ship is PlayerViewShip))
                                    if (ship.logic.shipDef.Targetable)
                                        targets.Add(ship);
                        if (distance < minDistance)
                            if (ship.logic.ghostMode == false)
                                if ((ship is FriendlyViewShip) || (ship is PlayerViewShip))
                                    if (ship.logic.shipDef.ignore == false && ship.logic.shipDef.Targetable)
                                    {
                                        target = ship;
                                        minDistance = distance;
                                    }
                    }
                }
                if (targets.Count > 0)
                {
                    _target = targets[UnityEngine.Random.Range(0, targets.Count)].shipGameObject;
                }
                else if (target != null)
                    _target = target.shipGameObject;
            }
            catch (Exception e)
            {
                // Any exception, such as a missing owner ship object, is logged and ends the
                // bullet.
                Trace.Log("Error: Seeker " + e);
                DestroyBullet();
            }
        }

        protected override void Move()
        {
            if (_target == null) FindTarget();
            driveTime -= Time.deltaTime;
            if (_target != null && driveTime <= 0)
            {
                var targetRot = Quaternion.LookRotation(_target.transform.position - _bulletGO.transform.position);
                _bulletGO.transform.rotation = Quaternion.Slerp(_bulletGO.transform.rotation, targetRot, Time.deltaTime * turnSpeed);
            }

            // Speed is not scaled by _lifeTime here, unlike in the base Move.
            _bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
        }


        public override void SetStartRotation(Quaternion rotation)
        {
            // Sets world rotation, where the base class sets local rotation.
            _bulletGO.transform.rotation = rotation;
        }

        public override void SetStartPosition(Vector3 position)
        {
            _bulletGO.transform.localPosition = position;
            // Fills this class's own fields, so the base driveTime and turnSpeed keep their
            // initial values.
            driveTime = attributes.GetFloat("DriveTime", 1.0f);
            turnSpeed = attributes.GetFloat("TurnSpeed", 3f);
        }
    }
}
