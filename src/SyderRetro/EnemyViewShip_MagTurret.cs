/*
 * Turret view that eases its _root_MAG_turret head toward the player with a fixed model offset,
 * and clamps the head's local z angle by the first weapon's RotationConstraint. RotationSpeed
 * defaults to 2 here. Its death shakes the camera and starts a faint white fade-out.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_MagTurret : EnemyViewShip
    {
        protected Transform _head;
        protected float _rotationConstraint;
        protected float _rotationSpeed = 2f;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _head = _shipGameObject.transform.FindChild("_root_MAG_turret");
            string _WEAPON_NAME = logic.shipDef.weaponRefs[0].weaponDefFileName;
            WeaponLogic_Base _wlogic = logic.GetWeaponByName( _WEAPON_NAME );
            _rotationConstraint = (_wlogic.attributes.GetFloat("RotationConstraint",0f));
            _rotationSpeed = (_wlogic.attributes.GetFloat("RotationSpeed",2f));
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

            // The (-90, 90, 0) rotation is multiplied on the right, so it acts in the look
            // rotation's own frame, turning the model's axes before it aims; the slerp then eases
            // toward that.
            Quaternion targetRotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position) * Quaternion.Euler( -90f,90f,0f );
            _head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, targetRotation, Time.deltaTime * _rotationSpeed);

            var _va = _head.transform.localRotation.eulerAngles;

            float _z = _va.z;

            // With a limit of 20, z 40 becomes 20 and z 330 becomes 340, while a limit of 0
            // disables the clamp.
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
        /// <summary>
        /// Contact on each frame triggers the default ship-hit hook after the base handling.
        /// </summary>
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

            // With the 1 added by EnemyViewShip.ShipDeath, this death raises the camera shake by 6
            // in all.
            GameCameraView.shakeForce += 5f;

            QuadFaderScript _fader = QuadFaderScript.CreateFadeOut();
            _fader.color = Color.white;
            // Caps the white fade at 20% opacity.
            _fader.maxAlpha = 0.2f;
            
            base.ShipDeath();
        }

    }
}
