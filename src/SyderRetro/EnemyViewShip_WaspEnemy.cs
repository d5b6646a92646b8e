/*
 * Enemy view with no overrides; everything comes from EnemyViewShip.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_WaspEnemy : EnemyViewShip
    {
    }
}
