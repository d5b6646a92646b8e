/*
 * Cannon-ball bullet subclass that draws the scatter_bullet prefab and returns itself to
 * BulletFactory under the Bullet_Drone type.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_Drone: Bullet_BeamTurretCannonBall
    {
        public Bullet_Drone():base()
        {
        }
        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("scatter_bullet");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_Drone>(this);
        }
    }
    }
