/*
 * Fires each shooter's bullet in a fan, giving each bullet its own yaw.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_DeathSpikeSpore : WeaponView {
		public override void Update ()
		{
			base.Update ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			if (!CheckFire()) return;
			
			// Yaws start at 90 + (−1 × 60) = 30 and grow by 60 per bullet, giving 30, 90 and 150
			// for three shooters; a shooter that gives no bullet does not advance the count.
			int i = -1;
			foreach (BulletShooterView bullet_s in _bulletShooters){
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;
				
				bullet.SetStartPosition(bullet_s.transform.position);
				Vector3 rotation = new Vector3(0, 90 + (i * 60), 0);
				bullet.SetStartRotation(Quaternion.Euler(rotation));
				bullet.MuzzleFlash();
				
				i++;
			}
		}
	}
}
