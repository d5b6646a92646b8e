/*
 * A torpedo that moves and collides like Bullet_Torpedo but uses the "side_bullet" prefab and its
 * own factory pool.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_SideCannonBall : Bullet_Torpedo
	{
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("side_bullet");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_SideCannonBall>(this);
		}
	}
}
