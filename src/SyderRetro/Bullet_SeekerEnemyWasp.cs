/*
 * Enemy seeker that only changes the prefab to PirateHomingMissile and its pool type; targeting
 * and steering come from Bullet_SeekerEnemy.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_SeekerEnemyWasp : Bullet_SeekerEnemy
    {

        public Bullet_SeekerEnemyWasp()
        {
        }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("PirateHomingMissile");
        }

        public override void ReleaseBullet()
        {
            // Pooled under the Wasp type, apart from other seekers.
            BulletFactory.Self.ReleaseBullet<Bullet_SeekerEnemyWasp>(this);
        }
    }
}
