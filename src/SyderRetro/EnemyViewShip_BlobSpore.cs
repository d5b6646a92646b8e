/*
 * Enemy view with weapon use disabled in pre-setup and a random orientation applied to the whole
 * ship object at setup; it has no per-frame spin.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class EnemyViewShip_BlobSpore : EnemyViewShip
    {
        protected Transform _coreGo;
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void PreSetUpLogic()
        {
            base.PreSetUpLogic();

            _canUseWeapon = false;
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

            // Integer overload: each axis gets 0 to 359 degrees.
            shipGameObject.transform.localRotation = Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360));
        }


    }
}
