/*
 * Enemy view that finds "turret_base/turret_head" at setup and each frame turns that head toward
 * the player's ship with a 90° yaw offset. Death adds 5 to the camera shake first.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_GrayTurret : EnemyViewShip
    {
        protected Transform _head;
        protected float _rotationConstraint;
        protected float _rotationSpeed = 3.0f;

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _head = _shipGameObject.transform.FindChild("turret_base/turret_head");
        }

        public override void Update()
        {
            base.Update();

            // Skips aiming when the player's ship object or the head is missing.
            if (PlayerViewShip.current.shipGameObject == null) return;
            if (_head == null) return;
            if (_head.transform == null) return;
            Quaternion newrotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position) * Quaternion.Euler(0, 90, 0);

            // t = deltaTime × 3 turns the head by a share of the remaining angle, about 5% per
            // frame at 60 fps, so it eases in rather than turning at a fixed rate.
            _head.transform.rotation = Quaternion.Slerp(_head.transform.rotation, newrotation, Time.deltaTime * _rotationSpeed);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void ShipDeath()
        {
            
            GameCameraView.shakeForce += 5;
            base.ShipDeath();
        }
    }
}
