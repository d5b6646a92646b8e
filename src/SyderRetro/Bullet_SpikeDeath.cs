/*
 * A torpedo from the "bullet_bio_spike" prefab that starts from rest and speeds up toward its
 * configured speed, moving along its local z axis. Its Activate and Release replace the torpedo
 * versions without calling them, and they also switch the object hierarchy on or off.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_SpikeDeath : Bullet_Torpedo
	{
		protected float _realSpeed;
		
		protected Transform _spike;
		
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("bullet_bio_spike");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_SpikeDeath>(this);
		}

		//Override
		protected override void Move()
		{
			if (_realSpeed < speed)
			{
				// Each frame adds 1 plus a fifth of the current speed, so starting from 0 it goes
				// 1, 2.2, 3.64 and so on; the last step can overshoot speed.
				_realSpeed += 1f + _realSpeed/5f;
			}
			_bulletGO.transform.Translate(0, 0, _realSpeed * Time.deltaTime);
		}
		
		public override Vector3 GetPosition()
		{
			return _bulletGO.transform.position;
		}
		
		//Override
		public override void Activate()
		{
			_active = true;
			updater.enabled = true;
			Show();
			_bulletGO.active = true;
			_bulletGO.SetActiveRecursively(true);
			_lifeTime = 0f;
			_mustDestroy = false;
			// Starting again from zero makes every reuse ramp up from rest.
			_realSpeed = 0f;
		}
		
		//Override
		public override void Release()
		{
			_active = false;
			updater.enabled = false;
			Hide();
			_bulletGO.active = false;
			_bulletGO.SetActiveRecursively(false);
		}
	}
}
