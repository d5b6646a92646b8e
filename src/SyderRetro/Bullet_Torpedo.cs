/*
 * The base straight-flying bullet: it builds its object from a prefab, moves along local negative
 * x at speed per second while active, and hands its collisions to a ColliderScript. Subclasses
 * mostly change only the prefab and the factory pool, and sometimes Move, Activate or Release.
 */
using UnityEngine;

namespace SyderRetro
{
	public class Bullet_Torpedo : Bullet
	{
		public override void Initialize()
		{
			// The object is created before base initialization so that _bulletGO already exists
			// when that runs.
			this.CreateGameObjects();
			
			base.Initialize();
		}
		
		protected virtual void CreateGameObjects()
		{
			this.CreateGameObjectFromSinglePrefab("Torpedo");
		}
		
		public override void Update()
		{
			// Inactive, pooled bullets neither move nor run the base update.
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
			// Every class returns itself to the pool for its own type, which is why each subclass
			// overrides this.
			BulletFactory.Self.ReleaseBullet<Bullet_Torpedo>(this);
		}
		
		protected override void CreateCollider()
		{
			// The ColliderScript is added only once, so a pooled bullet keeps the same one across
			// activations.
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
