/*
 * An enemy seeker that flies straight for a set drive time and then turns gradually toward the
 * player's ship, always moving forward at constant speed. SetStartPosition reloads the drive time
 * and turn speed from the bullet's attributes, so it must run before the first Move of each shot.
 * The bullet can be shot down: a colliding bullet destroys both, unless that bullet's def ignores
 * shield collisions.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_SlowSeekerEnemy : Bullet_Seeker
	{
		/// <summary>
		/// These are defaults that SetStartPosition overwrites from the attributes for each shot.
		/// </summary>
		private float driveTime = 1f;
		private float turnSpeed = 3f;
		
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("bullet_green_hittable_ball");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_SlowSeekerEnemy>(this);
		}
		
		protected override void FindTarget()
		{
			// If the player ship is missing, this lookup throws and the bullet destroys itself
			// instead of flying without a target.
			try{
				_target = PlayerViewShip.current.shipGameObject;
			}
			catch (System.Exception e){
				Trace.Log("Error: Seeker Enemy "+e);
				DestroyBullet();
			}
		}
		
		public void OnCollisionEnter(ICollidable otherCollidable)
		{
			// Any collidable whose type name contains "bullet" is treated as a Bullet and cast to
			// it.
			if (otherCollidable.GetType().Name.ToLower().Contains("bullet")){
				Bullet bullet = (Bullet)otherCollidable;
				if (bullet.def.ignoreShieldCollision){
					return;
				}
				bullet.DestroyBullet();
				DestroyBullet();
			}
		}

		public override void Activate()
		{
			base.Activate();
			
			_bulletGO.collider.enabled = true;
		}

		public override void Release()
		{
			base.Release();
			
			_bulletGO.collider.enabled = false;
		}
		
		protected override void Move ()
		{
			if (_target == null)
			{
				this.FindTarget();
			}
			         
			//follow target
			driveTime -= Time.deltaTime;
			
			if (_target != null && driveTime <= 0){
				Quaternion targetRotation = Quaternion.LookRotation(_target.transform.position - _bulletGO.transform.position);
				// Slerp with deltaTime × turnSpeed turns a fraction of the remaining angle each
				// frame; with turnSpeed 3 at 60 fps, that is 5% per frame.
				_bulletGO.transform.rotation = Quaternion.Slerp(_bulletGO.transform.rotation, targetRotation, Time.deltaTime * turnSpeed);
			}
			
			// Translating along local z moves the bullet in whatever direction it faces after the
			// turn.
			_bulletGO.transform.Translate(0, 0, speed * Time.deltaTime);
		}
		
		public override void SetStartRotation (Quaternion rotation)
		{
			_bulletGO.transform.rotation = rotation;
		}
		
		public override void SetStartPosition (Vector3 position)
		{
			_bulletGO.transform.localPosition = position;
			driveTime = attributes.GetFloat("DriveTime", 1f);
			turnSpeed = attributes.GetFloat("TurnSpeed", 3f);
		}
	}
}
