/*
 * Fires on every frame from Update, sending each bullet one way or the other depending on the
 * ship's horizontal direction.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_DartSpecial : WeaponView {
		
		private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(0,180,0);
		private static Quaternion DIRECTION_LEFT =  Quaternion.Euler(0,0,0);
		
		public override void Update ()
		{
			Fire();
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
				
				// A positive horizontalDirection picks the 0-degree yaw named LEFT; zero or
				// negative picks the 180-degree one.
				bullet.SetStartRotation(_genericShip.horizontalDirection > 0 ? DIRECTION_LEFT : DIRECTION_RIGHT);
				bullet.MuzzleFlash();
			}
		}
	}
}
