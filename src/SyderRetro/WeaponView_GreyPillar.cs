/*
 * An aimed weapon: after the base Fire update and a passing CheckFire, each bullet its shooters
 * produce is placed at the shooter, turned to face the player or a closer friendly ship, and given
 * a muzzle flash on the ship.
 */
using UnityEngine;

namespace SyderRetro {
	/// <summary>
	/// Weapon view_ mounted cannon. I cant think in a tittle in english ._.
	/// </summary>
	public class WeaponView_GreyPillar : WeaponView {
		
		private float randomDelay;
		private float randomStart;
		
		public override void Initialize ()
		{
			randomStart = Random.Range(0f,5f);
			base.Initialize ();
		}
		
		public override void Update ()
		{
			randomDelay += Time.deltaTime;
			
			base.Update ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			if (!CheckFire()) return;
			
			foreach (BulletShooterView bullet_s in _bulletShooters){
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;
				
				try{
					Vector3 posTarget = this.GetPlayerAndFriendAsTargetPosition().deltaVector;
					// A zero length means there is no target, so the bullet is left where its
					// shooter put it.
					if (posTarget.magnitude == 0){
						continue;
					}
					// The vector is negated because deltaVector runs from the target to the
					// source.
					Quaternion direction = Quaternion.LookRotation(-posTarget);
					
					
					bullet.SetStartPosition(bullet_s.transform.position);
					bullet.SetStartRotation(direction);
					bullet.MuzzleFlashOnShip();
				}
				catch (System.Exception e){
					Debug.LogError(e);
				}
			}
		}
	}
}
