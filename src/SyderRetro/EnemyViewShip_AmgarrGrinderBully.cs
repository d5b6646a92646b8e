/*
 * View for a grinder variant whose rig child, pitched -90 degrees at setup, spins about its local
 * z axis at 90 degrees per second. While in contact with a friendly ship that shares its logic
 * parent, and when the grinder CPU mover is present, it snaps to face that ship.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_AmgarrGrinderBully : EnemyViewShip
    {
        protected Transform _claw;

        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void SetUpLogic()
        {
            base.SetUpLogic();
           
            _claw = _shipGameObject.transform.FindChild("shipPartsContainer/ererig");
           _claw.transform.localRotation = Quaternion.Euler( -90f, 0f,0f );
        }
        public override void Update()
        {
            base.Update();

            if ( _claw != null )
            {
                _claw.transform.Rotate( 0f, 0f, Time.deltaTime*90f );
            }
        }


        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionStayWithShipFriend( GenericViewShip otherCollisableShip )
        {
            base.hCollisionStayWithShipFriend(otherCollisableShip);

            CPUMover_AmgarrGrinder cpu = _shipGameObject.GetComponent<CPUMover_AmgarrGrinder>();

            // Ships under a different logic parent are ignored, as are ships lacking
            // CPUMover_AmgarrGrinder.
            if ( otherCollisableShip.logic.Parent == logic.Parent && cpu != null )
            {
                Quaternion targetRotation = Quaternion.LookRotation(otherCollisableShip.shipGameObject.transform.position - shipGameObject.transform.position);
                shipGameObject.transform.rotation = targetRotation;
            }
        }

        protected override void ShipDeath()
        {
            base.ShipDeath();
        }
    }
}
