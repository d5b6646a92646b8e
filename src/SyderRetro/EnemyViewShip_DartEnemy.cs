/*
 * Each override only calls its base, so this enemy view behaves like EnemyViewShip under its own
 * type.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_DartEnemy : EnemyViewShip
    {
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();


        }

        public override void Update()
        {
            base.Update();
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }
    }
}
