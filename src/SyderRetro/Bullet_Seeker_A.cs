/*
 * A seeker bullet built from the "Torpedo2" prefab that goes back to its own pool in the bullet
 * factory. On top of the base seeker steps, Activate and Release turn the per-frame updater, the
 * renderer, any trail and the whole object hierarchy on or off together.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_Seeker_A : Bullet_Seeker
	{
		protected override void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("Torpedo2");
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_Seeker_A>(this);
		}
		
		public override void Activate()
		{
			base.Activate();
			
			updater.enabled = true;
			
			_bulletGO.renderer.enabled = true;
			
			// The trail is optional, so prefabs without a TrailRenderer are simply skipped.
			TrailRenderer tr = _bulletGO.GetComponent<TrailRenderer>();
			if (tr != null)
			{
				tr.enabled = true;
			}

			_bulletGO.active = true;
			_bulletGO.SetActiveRecursively(true);
			
			// Resetting the lifetime and the destroy flag lets a pooled bullet start a fresh life
			// each time it is reused.
			_lifeTime = 0f;
			_mustDestroy = false;
		}
		
		public override void Release()
		{
			base.Release();
			
			updater.enabled = false;
			
			_bulletGO.renderer.enabled = false;
			
			TrailRenderer tr = _bulletGO.GetComponent<TrailRenderer>();
			if (tr != null)
			{
				tr.enabled = false;
			}

			_bulletGO.active = false;
			_bulletGO.SetActiveRecursively(false);
		}
	}
}
