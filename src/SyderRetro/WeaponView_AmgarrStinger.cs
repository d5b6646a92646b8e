/*
 * An enemy weapon that stays inactive for a random 0 to 5 seconds after creation, then aims each
 * shooter's bullet at the player or at a closer friendly ship. Update sets logic.active from the
 * elapsed time before the base update runs.
 */
using UnityEngine;

namespace SyderRetro {
	public class WeaponView_AmgarrStinger : WeaponView {
		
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
			if (randomDelay < randomStart){
				// Deactivating the logic makes base.Fire skip the shooter update during the start
				// delay.
				logic.active = false;
			}
			else{
				logic.active = true;
			}

			base.Update ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			// Inactive during the random start delay, as base.Fire finds it.
			if (!logic.active || !CheckFire()) return;
			
			foreach (BulletShooterView bullet_s in _bulletShooters){
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;

				try{
					Vector3 posTarget = this.GetPlayerAndFriendAsTargetPosition().deltaVector;
					// A zero delta means there is no target, so the bullet keeps whatever start
					// state its shooter gave it.
					if (posTarget.magnitude == 0){
						continue;
					}
					// The delta runs from the target to the source, so it is negated to face the
					// target.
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
