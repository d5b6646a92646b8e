/*
 * A torpedo that behaves like Bullet_Torpedo but uses the "c4b_beam_bullet" prefab and its own
 * factory pool.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Grey_Beam_Scatter : Bullet_Torpedo
	{
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("c4b_beam_bullet");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Grey_Beam_Scatter>(this);
		}
	}
}
