/*
 * Enemy view with weapon use disabled. Its nested "jellyspore" child spins at fixed rates while on
 * screen, and the ship loses all health on touching another ship.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_JellySpore : EnemyViewShip
    {
        protected Transform _coreGo;
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void PreSetUpLogic()
        {
            base.PreSetUpLogic();

            _canUseWeapon = false;
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
            _coreGo = _shipGameObject.transform.FindChild("shipPartsContainer/hull/jellyspore");
        }

        public override void Update()
        {
            base.Update();
            if (_coreGo == null) return;
            if (!_isOnScreen) return;

            // 60, 90 and 130 degrees per second about X, Y and Z, scaled by frame time.
            _coreGo.transform.Rotate(60.0f * Time.deltaTime, 90.0f * Time.deltaTime, 130.0f * Time.deltaTime);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionEnterWithShip(GenericViewShip otherCollidableShip)
        {
            base.hCollisionEnterWithShip(otherCollidableShip);

            // Set after the base handler, so health ends at zero whatever damage the base applied.
            logic.health = 0;
        }
    }
}
