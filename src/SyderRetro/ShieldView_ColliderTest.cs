/*
 * Test shield that loads the fixed ShieldColliderTest prefab at the owner's origin and routes
 * collisions to itself through an attached ColliderScript. Only bullets whose tag differs from the
 * owner ship's get a hit effect and are destroyed; same-tag bullets pass through. Optional view
 * parameters reparent the shield to a named ship child and set its yaw.
 */
using UnityEngine;

namespace SyderRetro
{
    public class ShieldView_ColliderTest : ShieldView, ICollidable
    {
        private const string CHILDNAME = "OwnerShipChildAsParent";
        private const string ROTY = "RotationY";

        protected GameObject _shieldGO;

        public override void Initialize()
        {
            base.Initialize();

			_shieldGO = ResourcesManager.Self.LoadCommonPreafab( "ShieldColliderTest" );
			_shieldGO.transform.parent = _genericShip.shipGameObject.transform;
			_shieldGO.transform.localPosition = Vector3.zero;

            ColliderScript colliderScript = _shieldGO.AddComponent<ColliderScript>();
            colliderScript.collidable = this;

            var dict = def.viewClassParams;

            if ( dict.ContainsKey( CHILDNAME ) )
            {
                // Setting a parent keeps the world position, so the local position is zeroed again
                // to sit on the new parent's origin.
                _shieldGO.transform.parent = _genericShip.shipGameObject.transform.Find( dict[CHILDNAME] );
                _shieldGO.transform.localPosition = Vector3.zero;
            }

            if( dict.ContainsKey( ROTY ) )
            {
                // RotationY is a yaw in degrees about the local y axis.
                _shieldGO.transform.localRotation = Quaternion.Euler( 0f,float.Parse(dict[ROTY]),0f );
            }
        }
        public override void Update()
        {
            base.Update();
        }
        public override void CollisionWithBullet( Bullet bullet )
        {
            base.CollisionWithBullet(bullet);



            if ( bullet.collisionTag != collisionTag )
            {
                ownerShip.AddHitPrefab( bullet.def.HitGfx, bullet.bulletGameObject );
                // Unlike ShieldView_Collider, ignoreShieldCollision is not consulted: every bullet
                // with a foreign tag is destroyed.
                bullet.DestroyBullet();
            }
        }

         public override void Destroy()
        {
            base.Destroy();
            GameObject.Destroy(_shieldGO);
        }


        #region ICollidable

        public string collisionTag { get { return ownerShip.collisionTag; } set {} }


        public void OnCollisionEnter(ICollidable otherCollidable) 
        {
            if (otherCollidable is Bullet )
            {
                CollisionWithBullet( (Bullet)otherCollidable );
            }
        }

        public void OnCollisionStay(ICollidable otherCollidable) {}

        public void OnCollisionExit(ICollidable otherCollidable) {}

        public void OnCollisionEnterFriend(ICollidable otherCollisable) {}


        public void OnCollisionStayFriend(ICollidable otherCollidable) {}

        #endregion


    }

}
