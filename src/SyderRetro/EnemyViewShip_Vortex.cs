/*
 * Enemy view whose ship-collision-enter and collider-enter overrides are empty and omit their base
 * calls, so the base reactions to those contacts never run. The remaining overrides only forward.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_Vortex : EnemyViewShip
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
