/*
 * Enemy view whose ship-collision-enter and generic-collider-enter overrides are empty and skip
 * their base calls, so the base reactions to those contacts do not run. Its other overrides only
 * forward to the base.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_Tick : EnemyViewShip
    {
        protected Transform _disc;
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

        protected override void hCollisionEnterWithShip(GenericViewShip otherCollidableShip)
        {
         
        }

        public override void OnCollisionEnterGenericCollider(Collider otherCollider)
        {
            
        }
    }
}
