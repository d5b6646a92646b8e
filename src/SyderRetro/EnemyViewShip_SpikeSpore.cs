/*
 * Enemy view that gives its "hull/core" child a random starting orientation and then spins it at
 * fixed rates, only while on screen. Weapon use is left to the base.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class EnemyViewShip_SpikeSpore : EnemyViewShip
    {
        protected Transform _coreGo;
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            _coreGo = _shipGameObject.transform.FindChild("shipPartsContainer/hull/core");
            _coreGo.transform.localRotation = Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        }

        public override void Update()
        {
            base.Update();
            if (_coreGo == null) return;
            if (!_isOnScreen) return;

            // 150, 170 and 190 degrees per second about X, Y and Z.
            _coreGo.transform.Rotate(150.0f * Time.deltaTime, 170.0f * Time.deltaTime, 190.0f * Time.deltaTime);
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }
    }
}
