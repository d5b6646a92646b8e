/*
 * A weapon that fires once at creation and then on every update, spreading its bullets at yaws of
 * −60, 0, 60 degrees and onward. When a player ship fires and has no shields, the current player
 * gets a new "Shield_MuleBomb" shield.
 */
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Fire always
	/// </summary>
	public class WeaponView_MuleMelee : WeaponView {
		public override void Initialize ()
		{
			base.Initialize ();
			
			//first "fire"
			this.Fire();
		}
		
		public override void Update ()
		{
			//alway fire
			this.Fire();

			base.Update ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			if (!CheckFire()) return;
			
			int i = -1;
			bool fired = false;
			foreach (BulletShooterView bullet_s in _bulletShooters){
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;
				
				bullet.SetStartPosition(bullet_s.transform.position);
				// The first bullet gets a yaw of −60; only bullets that are actually fired advance
				// the angle.
				Vector3 rotation = new Vector3(0, (i * 60), 0);
				bullet.SetStartRotation(Quaternion.Euler(rotation));
				bullet.MuzzleFlash();
				
				i++;
				fired = true;
			}
			
			// The shield is added to the current player's logic rather than taken from ownerShip.
			if (fired && ownerShip is PlayerViewShip){
				if (!ownerShip.HasShields()){
					//new mule shield
					ShieldLogic_Base muleShield = new ShieldLogic_Base("Shield_MuleBomb");
					muleShield.AddToShip(PlayerViewShip.current.logic);
				}
			}
		}
	}
}
