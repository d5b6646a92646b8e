/*
 * Enemy view whose empty BounceOnCollision override skips the base bounce handling.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_Explosion : EnemyViewShip
    {
        protected override void BounceOnCollision(GenericViewShip otherCollidableShip, float mul)
        {
        }
    }
}
