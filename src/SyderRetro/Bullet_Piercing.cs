/*
 * Torpedo variant that swaps in the Torpedo2 prefab and returns to the factory under its own type.
 * It declares a ship-collision counter with a default limit of two.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    /// <summary>
    /// Moveable torpedo, can pierce.
    /// </summary>
    public class Bullet_Piercing : Bullet_Torpedo
    {
        protected int _numberOfCollisionWithShip;
        protected int _maxNumberOfCollisionWithShip = 2;
        public Bullet_Piercing():base()
        {
        }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("Torpedo2");
        }

        public override void ReleaseBullet()
        {
            // Pools under Bullet_Piercing rather than the torpedo base type.
            BulletFactory.Self.ReleaseBullet<Bullet_Piercing>(this);
        }

        public override Vector3 GetPosition()
        {
            return _bulletGO.transform.position;
        }
    }
}
