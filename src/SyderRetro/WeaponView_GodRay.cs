/*
 * Aims the same way as the torpedo weapons, but Update calls Fire every frame, so an enemy owner's
 * shooters update each frame as well as on any outside Fire calls.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_GodRay : WeaponView {
		private static Quaternion DIRECTION_RIGHT = Quaternion.Euler(90,180,0);
		private static Quaternion DIRECTION_LEFT =  Quaternion.Euler(270,0,0);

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
				
				// A positive horizontalDirection selects (90,180,0); otherwise (270,0,0) is used.
				bullet.SetStartRotation(_genericShip.horizontalDirection > 0 ? DIRECTION_RIGHT : DIRECTION_LEFT);
				bullet.MuzzleFlash();
			}
		}
	}
}
