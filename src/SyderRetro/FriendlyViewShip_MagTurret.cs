/*
 * Friendly turret view like the cannon turret, but with a default speed of 2 and a rest pose. Each
 * frame it eases its "_root_MAG_turret" head toward FindTarget's target, or toward the identity
 * world rotation when there is none. It then clamps the local Z angle to the first weapon's
 * RotationConstraint. Death leaves "ExploCompound02" particles at the ship's position, adds 5 to
 * the camera shake and starts a white fade-out capped at 0.2 alpha.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class FriendlyViewShip_MagTurret : FriendlyViewShip
    {
        protected Transform _head;
        protected float _rotationConstraint;
        protected float _rotationSpeed = 2.0f;


        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _head = _shipGameObject.transform.FindChild("_root_MAG_turret");
            // Needs at least one weapon ref that the logic can resolve by name.
            string WEAPON01 = logic.shipDef.weaponRefs[0].weaponDefFileName;
            WeaponLogic_Base pistol = logic.GetWeaponByName(WEAPON01);
            _rotationConstraint = pistol.attributes.GetFloat("RotationConstraint", 0.0f);
            _rotationSpeed = pistol.attributes.GetFloat("RotationSpeed", 2.0f);
        }

        public override void Update()
        {
            base.Update();

            

            if (_head == null) return;

            WeaponTarget target = FindTarget();

            Quaternion newrotation = Quaternion.LookRotation(target.position - _head.transform.position) * Quaternion.Euler(-90, 90, 0);
            // The rest rotation replaces the look rotation computed just above and is eased toward
            // at the same speed, and the clamp below still applies to it.
            if (target == WeaponTarget.NULL)
            {
                // Look at rest when no target
                newrotation = Quaternion.Euler(0,0,0);
            }

            // With speed 2 at 60 fps, t ≈ 0.033, so about 3% of the remaining angle per frame.
            _head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, newrotation, Time.deltaTime * _rotationSpeed);

            Vector3 headAngle = _head.transform.localRotation.eulerAngles;
            float headZAngle = headAngle.z;

            if (_rotationConstraint != 0.0f)
            {
                // With a limit of 30, a Z of 50 becomes 30, 200 becomes 330, and 340 stays; a
                // limit of 0 skips this.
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
            if (_shipGameObject != null)
            {
                GameObject particles = ResourcesManager.Self.LoadCommonPreafab("ExploCompound02");
                // Parenting, zeroing, then unparenting places the particles at the ship's origin
                // without tying them to the ship.
                particles.transform.parent = _shipGameObject.transform;
                particles.transform.localPosition = Vector3.zero;
                particles.transform.parent = null;
            }

            GameCameraView.shakeForce += 5;

            QuadFaderScript faderscript = QuadFaderScript.CreateFadeOut();
            faderscript.color = Color.white;
            faderscript.maxAlpha = 0.2f;

            base.ShipDeath();
        }
    }
}
