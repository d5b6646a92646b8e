/*
 * Variant of the beam turret cannon ball using the bullet_bio_spike prefab. Its ReleaseBullet
 * names its own type, so it returns to its own pool rather than its parent's.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_BullTurretCannonBall : Bullet_BeamTurretCannonBall
	{
		public Bullet_BullTurretCannonBall()
		{
		}
		
		public override void Initialize ()
		{
			base.Initialize();
		}
		
		protected override void CreateGameObjects ()
		{
			CreateGameObjectFromSinglePrefab("bullet_bio_spike");
		}
		
		public override void ReleaseBullet ()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_BullTurretCannonBall>(this);
		}
		
		protected Transform _spike;
		
		protected override void Move ()
		{
			base.Move ();
		}
	}
}
