/*
 * Friendly view that plays the default ship-hit effect on every frame of contact with a ship. It
 * plays the default hit effect for each bullet before the base handles it, and the default
 * explosion before the base death.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class FriendlyViewShip_CommandBridge : FriendlyViewShip
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();


        }

        public override void Update()
        {
            base.Update();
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
            base.ShipDeath();
        }
    }
}
