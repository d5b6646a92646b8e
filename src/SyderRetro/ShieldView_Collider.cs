/*
 * Collidable shield that loads the prefab named by ShieldPrefab, places it at ShieldDistance along
 * the parent's local x axis, and attaches a ColliderScript that routes collisions back to this
 * view. A bullet hit spawns a hit effect when the bullet's tag differs from the owner ship's. It
 * destroys the bullet unless the bullet's definition ignores shield collision. Optional parameters
 * reparent the shield under a named ship child and yaw it.
 */
using UnityEngine;

namespace SyderRetro
{
    public class ShieldView_Collider : ShieldView, ICollidable
    {
        private const string CHILDNAME = "OwnerShipChildAsParent";
        private const string ROTY = "RotationY";
        private const string PREFAB = "ShieldPrefab";
        private const string DISTANCE = "ShieldDistance";


        protected GameObject _shieldGO;

        public override void Initialize()
        {
            base.Initialize();

            var dict = def.viewClassParams;
            // ShieldPrefab has no fallback here, unlike ShieldView_Base, so the definition must
            // supply it.
            string prefabName = dict[ PREFAB ];

			_shieldGO = ResourcesManager.Self.LoadCommonPreafab( prefabName );
			_shieldGO.transform.parent = _genericShip.shipGameObject.transform;

			float distance = 0f;
            // Without ShieldDistance, the shield sits at the parent's origin.
            if ( dict.ContainsKey( DISTANCE ) )
            {
            	distance = telvaTro.XMLScript.ScriptUtils.float_Parse( dict[DISTANCE] );
            }

            _shieldGO.transform.localPosition = new Vector3( distance,0f,0f );

            ColliderScript colliderScript = _shieldGO.AddComponent<ColliderScript>();
            colliderScript.collidable = this;



            // A named child overrides the earlier parent; the shield keeps its distance from it.
            if ( dict.ContainsKey( CHILDNAME ) )
            {
                _shieldGO.transform.parent = _genericShip.shipGameObject.transform.Find( dict[CHILDNAME] );
                _shieldGO.transform.localPosition = new Vector3( distance,0f,0f );
            }

            if( dict.ContainsKey( ROTY ) )
            {
                _shieldGO.transform.localRotation = Quaternion.Euler( 0f,telvaTro.XMLScript.ScriptUtils.float_Parse(dict[ROTY]),0f );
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
            }

            // This check ignores tags, so even a bullet matching the owner's tag is destroyed
            // unless it ignores shields.
            if ( false==bullet.def.ignoreShieldCollision )
            {
                bullet.DestroyBullet();
            }

        }

         public override void Destroy()
        {
            base.Destroy();
            GameObject.Destroy(_shieldGO);
        }


        #region ICollidable

        /// <summary>
        /// Always mirrors the owner ship's tag; assignments are discarded.
        /// </summary>
        public string collisionTag { get { return ownerShip.collisionTag; } set {} }


        public void OnCollisionEnter(ICollidable otherCollidable) 
        {
            // Only bullets are handled; other collidables that enter are ignored.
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
