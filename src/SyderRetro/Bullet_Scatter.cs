/*
 * Torpedo variant drawn with the scatter_bullet prefab; everything except the prefab and the pool
 * type comes from Bullet_Torpedo.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro
{
    public class Bullet_Scatter : Bullet_Torpedo
    {
        public Bullet_Scatter():base()
        {
        }
        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("scatter_bullet");
        }

        public override void ReleaseBullet()
        {
            BulletFactory.Self.ReleaseBullet<Bullet_Scatter>(this);
        }
    }
    }
