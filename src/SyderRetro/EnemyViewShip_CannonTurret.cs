/*
 * Cannon turret view that slerps its head toward the player each frame and clamps the head's local
 * z angle to a limit read from the first weapon's attributes. A RotationConstraint of 0 leaves the
 * angle free, and RotationSpeed scales the slerp. Its death adds 5 to the camera shake.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_CannonTurret : EnemyViewShip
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

            _head = _shipGameObject.transform.FindChild("_root_cannon_turr_R/root");
            // Takes the first weapon reference, so the ship definition needs at least one weapon
            // whose logic is found by that name.
            string _WEAPON_NAME = logic.shipDef.weaponRefs[0].weaponDefFileName;
            WeaponLogic_Base _wlogic = logic.GetWeaponByName( _WEAPON_NAME );
            _rotationConstraint = (_wlogic.attributes.GetFloat("RotationConstraint",0f));
            _rotationSpeed = (_wlogic.attributes.GetFloat("RotationSpeed",1f));
        }

        public override void Update()
        {
            base.Update();

            if ( PlayerViewShip.current.shipGameObject==null )
            {
                return;
            }

            if ( _head==null )
            {
                return;
            }

            if ( _head.transform==null )
            {
            	return;
            }

            Quaternion targetRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position);
            _head.transform.rotation = Quaternion.Slerp( _head.transform.rotation, targetRotation, Time.deltaTime * _rotationSpeed );
            var _va = _head.transform.localRotation.eulerAngles;

            float _z = _va.z;

            // Euler z lies in 0 to 360; below 180 counts as turned one way and above as the other.
            // With a limit of 30, z 45 becomes 30, z 300 becomes 330, and z 350 stays.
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

        protected override void ShipDeath()
        {
            GameCameraView.shakeForce += 5f;
            base.ShipDeath();
        }
    }
}
