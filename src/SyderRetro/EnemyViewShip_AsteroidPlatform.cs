/*
 * Enemy view that turns weapon use off during pre-setup and otherwise keeps EnemyViewShip's setup
 * and per-frame behavior.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_AsteroidPlatform : EnemyViewShip
    {
        protected Transform _coreGo;
        protected float rotSpeedX;
        protected float rotSpeedY;
        protected float rotSpeedZ;
        

        protected override void PreSetUpLogic()
        {
            
            base.PreSetUpLogic();

            // Assigned after base.PreSetUpLogic, so this false wins over whatever the base step
            // set.
            _canUseWeapon = false;
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();

           
        }

        public override void Update()
        {
            base.Update();
            if (_coreGo == null) return;
            if (!_isOnScreen) return;

            
        }
    }
}
