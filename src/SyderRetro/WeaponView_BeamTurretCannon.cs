/*
 * Fires each shooter's bullet from the shooter's position along the shooter's own rotation, after
 * the base Fire update and only when CheckFire passes.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_BeamTurretCannon : WeaponView {
		public override void Update ()
		{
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
				// This is the shooter transform's world rotation, so the bullet follows the
				// turret's aim.
				Quaternion rotation = bullet_s.transform.rotation;
				bullet.SetStartRotation(rotation);
				bullet.MuzzleFlash();
			}
		}
	}
}
