/*
 * Friendly turret view that reads a rotation limit and a speed from the first weapon's attributes.
 * Each frame it eases its "_root_cannon_turr_R" head toward the target chosen by FindTarget, then
 * clamps the head's local Z angle. Ship contact and bullet hits play the default hit effects, and
 * death plays the default explosion and adds 5 to the camera shake.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class FriendlyViewShip_CannonTurret : FriendlyViewShip
    {
        protected Transform _head;
        protected float _rotationConstraint;
        protected float _rotationSpeed = 1.0f;


        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _head = _shipGameObject.transform.FindChild("_root_cannon_turr_R");
            // Needs at least one weapon ref whose weapon the logic can find by that name.
            string WEAPON01 = logic.shipDef.weaponRefs[0].weaponDefFileName;
            WeaponLogic_Base pistol = logic.GetWeaponByName(WEAPON01);
            // 0, the default, turns clamping off below.
            _rotationConstraint = pistol.attributes.GetFloat("RotationConstraint", 0.0f);
            _rotationSpeed = pistol.attributes.GetFloat("RotationSpeed", 1.0f);
        }

        public override void Update()
        {
            base.Update();

            WeaponTarget target = FindTarget();
            // With no target, the head stays where it is.
            if (target == WeaponTarget.NULL) return;
            if (_head == null) return;
            if (_head.transform == null) return;
            Quaternion newrotation = Quaternion.LookRotation(target.position - _head.transform.position) * Quaternion.Euler(-90, 90, 0);


            _head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, newrotation, Time.deltaTime * _rotationSpeed);

            Vector3 headAngle = _head.transform.localRotation.eulerAngles;
            float headZAngle = headAngle.z;

            if (_rotationConstraint != 0.0f)
            {
                // Local Euler Z reads 0–360. Below 180 counts as a positive swing capped at the
                // limit; otherwise it is a negative swing held at 360 − limit. With a limit of 45,
                // 60 becomes 45, 300 becomes 315, and 330 stays.
                if (headZAngle < 180.0f)
                {
                    if (headZAngle > _rotationConstraint) headZAngle = _rotationConstraint;
                }
                else
                {
                    if (headZAngle < 360.0f - _rotationConstraint) headZAngle = 360.0f - _rotationConstraint;
                }
            }

            _head.transform.localEulerAngles = new Vector3(headAngle.x, headAngle.y, headZAngle);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionStayWithShip(GenericViewShip otherCollidableShip)
        {
            base.hCollisionStayWithShip(otherCollidableShip);
            DefaultHitShipFx();
        }

        protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
        {
            DefaultHitFx(otherCollidableBullet);
            base.hCollisionEnterWithBullet(otherCollidableBullet);
        }

        protected override void ShipDeath()
        {
            DefaultExplosionFx();
            GameCameraView.shakeForce += 5;
            base.ShipDeath();
        }
    }
}
