/*
 * Asteroid view with no weapon use and no mesh collider. Setup gives its parts container a random
 * orientation and a random spin per axis, and Update turns it only while the asteroid is on
 * screen.
 */
using System;
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_AsteroidAmigdala : EnemyViewShip
    {
        protected Transform _coreGo;
        protected float rotSpeedX;
        protected float rotSpeedY;
        protected float rotSpeedZ;

        protected override void PreSetUpLogic()
        {
            base.PreSetUpLogic();
            _canUseWeapon = false;
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
           
            _coreGo = _shipGameObject.transform.FindChild("shipPartsContainer");
            // The int overload of Random.Range excludes the maximum, so angles fall in 0 to 359
            // and spin speeds in -10 to 9 degrees per second.
            _coreGo.transform.localRotation = Quaternion.Euler( UnityEngine.Random.Range( 0, 360 ), UnityEngine.Random.Range( 0, 360 ),UnityEngine.Random.Range( 0, 360 ) );

            rotSpeedX = UnityEngine.Random.Range( -10,10 );
            rotSpeedY = UnityEngine.Random.Range( -10,10 );
            rotSpeedZ = UnityEngine.Random.Range( -10,10 );

            UnityEngine.Object.Destroy( _shipGameObject.GetComponent<MeshCollider>() );

        }
        public override void Update()
        {
            base.Update();

            if ( _coreGo == null )
            {
                return;
            }

            if ( false==_isOnScreen )
            {
                return;
            }

            _coreGo.transform.Rotate( rotSpeedX*Time.deltaTime,rotSpeedY*Time.deltaTime , rotSpeedZ*Time.deltaTime );

        }
    }
}
