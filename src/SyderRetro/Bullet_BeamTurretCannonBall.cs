/*
 * Concrete pooled bullet built from the bullet_blobbing_biobullet prefab. It flies straight along
 * its local forward axis at its speed and returns to its own BulletFactory pool when released.
 */
using UnityEngine;
using telvaTro.Pools;

namespace SyderRetro
{
	public class Bullet_BeamTurretCannonBall : Bullet
	{
		public Bullet_BeamTurretCannonBall()
		{
		}
		
		public override void Initialize ()
		{
			// The scene object must exist before base.Initialize runs CreateCollider, which
			// attaches the collider script to it.
			CreateGameObjects();
			base.Initialize ();
		}
		
		protected virtual void CreateGameObjects()
		{
			CreateGameObjectFromSinglePrefab("bullet_blobbing_biobullet");
		}
		
		public override void Update ()
		{
			// Inactive pooled bullets neither move nor age.
			if(!_active) return;
			
			Move ();
			
			base.Update();
		}
		
		protected virtual void Move ()
		{
			_bulletGO.transform.Translate(0,0,speed * Time.deltaTime);
		}
		
		public override void ReleaseBullet ()
		{
			BulletFactory.Self.ReleaseBullet<Bullet_BeamTurretCannonBall>(this);
		}
		
		protected override void CreateCollider ()
		{
			if(_colliderScript == null)
			{
				_colliderScript = _bulletGO.AddComponent<ColliderScript>();
				_colliderScript.collidable = this;
			}
		}
		
		/// <summary>
		/// Re-arms a pooled bullet by turning the updater, renderers and collider back on. It also
		/// clears the lifetime and the duration flag so the previous flight does not count.
		/// </summary>
		public override void Activate ()
		{
			base.Activate ();
			updater.enabled = true;
			Show ();
			_bulletGO.collider.enabled = true;
			_lifeTime = 0;
			_mustDestroy = false;
		}
		
		public override void Release ()
		{
			base.Release ();
			updater.enabled = false;
			Hide ();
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
		
		public override Vector3 GetPosition ()
		{
			return _bulletGO.transform.position;
		}
	}
}
