/*
 * Enemy view that gives its "shipPartsContainer" child a random starting orientation and a random
 * constant spin, applied only while on screen. Its collider is left in place.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class EnemyViewShip_Mine : EnemyViewShip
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

            // Integer overload: whole rates from -8 to 7 degrees per second per axis; a 0 leaves
            // that axis still.
            rotSpeedX = UnityEngine.Random.Range(-8, 8);
            rotSpeedY = UnityEngine.Random.Range(-8, 8);
            rotSpeedZ = UnityEngine.Random.Range(-8, 8);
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
