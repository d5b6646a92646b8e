/*
 * Friendly ships reuse the enemy view with the "Player" collision tag. CreateFromLogic picks the
 * view class from the logic class's name through reflection. FindTarget lets the first weapon keep
 * a cached target and re-acquires it when it is empty, when its object is gone, or on every tenth
 * call.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class FriendlyViewShip : EnemyViewShip
    {
        protected int _randomTargetRefresh = 0;

        public static FriendlyViewShip CreateFromLogic(FriendlyLogicShip friendlyShipLogic)
        {
            // For example, FriendlyLogicShip_MagTurret becomes
            // SyderRetro.FriendlyViewShip_MagTurret.
            string fullClassName = "SyderRetro." + friendlyShipLogic.GetType().Name.Replace(typeof(FriendlyLogicShip).Name, typeof(FriendlyViewShip).Name);
            System.Type classType = ReflectionUtils.GetTypeUsingAssembly(fullClassName, new SyderRetroLocator());
            if (classType == null)
            {
                // With no matching class, the error is logged and callers receive null.
                Trace.LogError(fullClassName + " view class must be defined!");
                return null;
            }
            FriendlyViewShip viewClass = Activator.CreateInstance(classType) as FriendlyViewShip;
            viewClass.logic = friendlyShipLogic;
            viewClass.collisionTag = "Player";
            return viewClass;
        }

        public virtual WeaponTarget FindTarget()
        {
            _randomTargetRefresh++;

            if (_weapons.Count > 0)
            {
                WeaponView weaponView = _weapons[0];
                if (weaponView == null)
                {
                    return WeaponTarget.NULL;
                }

                // Calls 10, 20, 30 and so on refresh even a valid target.
                if (weaponView.currentTarget == WeaponTarget.NULL ||
                    (weaponView.currentTarget != null && weaponView.currentTarget.targetGameobject == null) || _randomTargetRefresh % 10 == 0)
                {
                    weaponView.currentTarget = weaponView.GetEnemyTargetPosition();
                }

                return weaponView.currentTarget;
            }

            return WeaponTarget.NULL;
        }
    }
}
