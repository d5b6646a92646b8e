/*
 * Places seeker bullets at each shooter, facing the shooter's rotation, with no muzzle flash;
 * enemy owners call Fire from Update on every frame.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_Seeker : WeaponView {
		public override void Update ()
		{
			if (ownerShip is EnemyViewShip) {
				Fire();
			}

			base.Update ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			if (!CheckFire()) return;
			
			foreach (BulletShooterView bullet_s in _bulletShooters){
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;
				
				bullet.SetStartPosition(bullet_s.transform.position);
				bullet.SetStartRotation(bullet_s.transform.rotation);
			}
		}
	}
}
