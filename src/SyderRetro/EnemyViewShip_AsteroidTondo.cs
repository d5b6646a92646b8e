/*
 * Enemy view that gives its "shipPartsContainer" child a random starting orientation and a random
 * constant tumble, applied only while on screen. It also removes the ship object's MeshCollider
 * during setup.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class EnemyViewShip_AsteroidTondo : EnemyViewShip
    {
        protected Transform _coreGo;
        protected float rotSpeedX;
        protected float rotSpeedY;
        protected float rotSpeedZ;


        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _coreGo = _shipGameObject.transform.FindChild("shipPartsContainer");
            _coreGo.transform.localRotation = Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));

            // Integer overload: each axis gets a whole rate from -10 to 9 degrees per second, and
            // a 0 leaves that axis still.
            rotSpeedX = UnityEngine.Random.Range(-10, 10);
            rotSpeedY = UnityEngine.Random.Range(-10, 10);
            rotSpeedZ = UnityEngine.Random.Range(-10, 10);

            // Destroy takes effect at the end of the frame, not immediately.
            UnityEngine.Object.Destroy(_shipGameObject.GetComponent<MeshCollider>());
        }

        public override void Update()
        {
            base.Update();
            if (_coreGo == null) return;
            if (!_isOnScreen) return;

            _coreGo.transform.Rotate(rotSpeedX * Time.deltaTime, rotSpeedY * Time.deltaTime, rotSpeedZ * Time.deltaTime);
        }


    }
}
