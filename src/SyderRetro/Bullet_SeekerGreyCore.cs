/*
 * Enemy seeker drawn with the SeekerGreyCore prefab; all targeting and movement is inherited from
 * Bullet_SeekerEnemy.
 */
using UnityEngine;// Stores basic info of a bullet

namespace SyderRetro{
public class Bullet_SeekerGreyCore : Bullet_SeekerEnemy
{

    public Bullet_SeekerGreyCore():base()
    {
    }

        protected override void CreateGameObjects()
        {
            CreateGameObjectFromSinglePrefab("SeekerGreyCore");
        }

        public override void ReleaseBullet()
        {
            // Returned to BulletFactory under its own type.
            BulletFactory.Self.ReleaseBullet<Bullet_SeekerGreyCore>(this);
        }
    }
    }
