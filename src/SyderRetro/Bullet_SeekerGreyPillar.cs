/*
 * Enemy seeker drawn with the SeekerGreyPillar prefab, inheriting target search and steering from
 * Bullet_SeekerEnemy.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_SeekerGreyPillar : Bullet_SeekerEnemy
{

    public Bullet_SeekerGreyPillar():base()
    {
    }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("SeekerGreyPillar");
        }

        public override void ReleaseBullet()
        {
            // Goes back to BulletFactory under the pillar seeker type.
            BulletFactory.Self.ReleaseBullet<Bullet_SeekerGreyPillar>(this);
        }
    }
    }
