/*
 * A straight bullet from the "TorpedoLaser2" prefab. It derives from Bullet directly but repeats
 * Bullet_Torpedo's behaviour: while active it moves along local negative x at speed per second.
 * Initialize builds the object before base initialization, Activate and Release switch the
 * updater, visibility and collider together, and ReleaseBullet returns it to its own factory pool.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_TorpedoLaser2 : Bullet
	{
		public override void Initialize()
		{
			this.CreateGameObjects();
			
			base.Initialize();
		}
		
		protected virtual void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("TorpedoLaser2");
		}
		
		public override void Update()
		{
			// Pooled, inactive bullets skip movement and the base update.
			if (!_active)
				return;
			Move();
			
			base.Update ();
		}

		protected virtual void Move()
		{
			_bulletGO.transform.Translate(-speed * Time.deltaTime, 0, 0);
		}
		
		public override void ReleaseBullet()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_TorpedoLaser2>(this);
		}
		
		protected override void CreateCollider()
		{
			// The ColliderScript is added only once, so reactivating a pooled bullet keeps the
			// same one.
			if (_colliderScript == null)
			{
				_colliderScript = _bulletGO.AddComponent<ColliderScript>();
				_colliderScript.collidable = this;
			}
		}
		
		public override void Activate()
		{
			base.Activate();
			updater.enabled = true;
			
			this.Show();
			
			_bulletGO.collider.enabled = true;
			
			// These are cleared so that a reused bullet starts a new lifetime.
			_lifeTime = 0f;
			_mustDestroy = false;
		}
		
		public override void Release()
		{
			base.Release();
			updater.enabled = false;
			
			this.Hide();
			
			_bulletGO.collider.enabled = false;
		}
		
		public override void SetStartRotation (Quaternion rotation)
		{
			_bulletGO.transform.localRotation = rotation;
		}
		
		public override void SetStartPosition (Vector3 position)
		{
			_bulletGO.transform.localPosition = position;
		}
		
		public override Vector3 GetPosition()
		{
			return _bulletGO.transform.position;
		}
	}
}
