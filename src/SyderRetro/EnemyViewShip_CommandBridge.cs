/*
 * Command bridge enemy view that adds the inherited default hit and explosion hooks to the base
 * collision and death handling.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_CommandBridge : EnemyViewShip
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

        protected override void hCollisionStayWithShip( GenericViewShip otherCollisableShip )
        {
            base.hCollisionStayWithShip(otherCollisableShip);

            // Runs on every frame of ship contact, after the base handling.
            DefaultHitShipFx();
        }


        protected override void hCollisionEnterWithBullet( Bullet otherCollisableBullet )
        {
            // Here the hook runs before the base handler, unlike the ship-contact case.
            DefaultHitFx( otherCollisableBullet );
            base.hCollisionEnterWithBullet(otherCollisableBullet);
        }

        protected override void ShipDeath()
        {
            DefaultExplosionFx();

            base.ShipDeath();
        }

    }
}
