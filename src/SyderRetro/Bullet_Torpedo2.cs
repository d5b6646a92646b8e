/*
 * A torpedo from the "Torpedo2" prefab that accelerates from rest like Bullet_SpikeDeath, but
 * flies along local negative x with a sideways wobble. Its Activate and Release replace the
 * torpedo ones without calling them.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_Torpedo2 : Bullet_Torpedo
	{
		protected float _realSpeed;
		
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("Torpedo2");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_Torpedo2>(this);
		}

		//Override
		protected override void Move()
		{
			if (_realSpeed < speed)
			{
				// Speed grows by 1 plus a fifth of itself each frame (0, 1, 2.2, 3.64 and so on)
				// and stops growing once it reaches speed.
				_realSpeed += 1f + _realSpeed/5f;
			}
			// The y offset is sin((time + current speed) × 30) / 10 each frame, so it is at most
			// 0.1 units either way and is not scaled by deltaTime.
			_bulletGO.transform.Translate(-_realSpeed * Time.deltaTime, Mathf.Sin((Time.time + _realSpeed) * 30)/10f, 0);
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
