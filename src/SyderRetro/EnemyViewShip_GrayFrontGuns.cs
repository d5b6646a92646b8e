/*
 * Enemy view that finds its "Mover" child at setup and each frame eases it toward the player's
 * ship. On death it adds 5 to the camera shake before the base death.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_GrayFrontGuns : EnemyViewShip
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

            _head = _shipGameObject.transform.FindChild("Mover");
        }

        public override void Update()
        {
            base.Update();

            // No aiming while the player has no ship object, or when the child was not found.
            if (PlayerViewShip.current.shipGameObject == null) return;
            if (_head == null) return;
            if (_head.transform == null) return;
            Quaternion newrotation = Quaternion.LookRotation(PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position) * Quaternion.Euler(0, 90, 0);

            // Slerp with t = deltaTime × 2 closes a share of the remaining angle each frame, about
            // 3% at 60 fps, so turning slows near the target.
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
