/*
 * Pirate cannon turret view that aims its _root_cannon_turr_R head at the player with a fixed
 * model offset, and clamps the head's local z angle by the first weapon's RotationConstraint.
 * Update bails out while there is no current player view, no player ship object or no head. Its
 * death runs the default explosion hook and adds 5 to the camera shake.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_PirateCannonTurret : EnemyViewShip
    {
        protected Transform _head;
        protected float _rotationConstraint;
        protected float _rotationSpeed = 1f;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _head = _shipGameObject.transform.FindChild("_root_cannon_turr_R");

            // Needs at least one weapon reference; RotationConstraint defaults to 0 (no clamp) and
            // RotationSpeed to 1.
            string _WEAPON_NAME = logic.shipDef.weaponRefs[0].weaponDefFileName;
            WeaponLogic_Base _wlogic = logic.GetWeaponByName( _WEAPON_NAME );
            _rotationConstraint = (_wlogic.attributes.GetFloat("RotationConstraint",0f));
            _rotationSpeed = (_wlogic.attributes.GetFloat("RotationSpeed",1f));
        }

        public override void Update()
        {
            base.Update();

            if ( PlayerViewShip.current==null )
            {
            	return;
            }

            if ( PlayerViewShip.current.shipGameObject==null )
            {
                return;
            }

            // Cached so the player transform is fetched once per frame.
            var _PLAYER_T = PlayerViewShip.current.shipGameObject.transform;

            if ( _head==null )
            {
                return;
            }
            if ( _head.transform==null )
            {
                return;
            }

            // The right-hand (-90, 90, 0) factor rotates in the look frame, so the head model is
            // turned before it faces the player.
            Quaternion targetRotation = Quaternion.LookRotation(_PLAYER_T.position - _head.transform.position)* Quaternion.Euler( -90f,90f,0f );
            _head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, targetRotation, Time.deltaTime * _rotationSpeed);

            var _va = _head.transform.localRotation.eulerAngles;

            float _z = _va.z;

            // With a limit of 45, z 60 clamps to 45 and z 290 clamps to 315; z 10 and z 350 pass
            // unchanged.
            if (_rotationConstraint!=0f)
            {
                if ( _z < 180f )
                {
                    if (_z>_rotationConstraint)
                    {
                        _z=_rotationConstraint;
                    }
                }
                else
                {
                    if (_z<(360f-_rotationConstraint))
                    {
                        _z=360f-_rotationConstraint;
                    }
                }
            }

            _head.transform.localEulerAngles = new Vector3(_va.x,_va.y,_z);

        }


        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionStayWithShip( GenericViewShip otherCollisableShip )
        {
            base.hCollisionStayWithShip(otherCollisableShip);
            DefaultHitShipFx();
        }


        protected override void hCollisionEnterWithBullet( Bullet otherCollisableBullet )
        {
            DefaultHitFx( otherCollisableBullet );
            base.hCollisionEnterWithBullet(otherCollisableBullet);
        }

        protected override void ShipDeath()
        {
            DefaultExplosionFx();
            // With the 1 added by EnemyViewShip.ShipDeath, the camera shake rises by 6.
            GameCameraView.shakeForce += 5f;
            base.ShipDeath();
        }
    }
}
