/*
 * View for a spinning grinder enemy: its parts container spins about the local y axis at 400
 * degrees per second. While it touches a friendly ship from the same logic parent and has a
 * grinder CPU mover attached, it turns to face that ship.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_AmgarrGrinder : EnemyViewShip
    {
        protected Transform _claw;

        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void SetUpLogic()
        {
            base.SetUpLogic();
           
            _claw = _shipGameObject.transform.FindChild("shipPartsContainer");
           // Resets the container's local rotation so the spin starts from zero.
           _claw.transform.localRotation = Quaternion.Euler( 0f, 0f,0f );
        }
        public override void Update()
        {
            base.Update();

            if ( _claw != null )
            {
                _claw.transform.Rotate( 0f, Time.deltaTime*400f , 0f );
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

            if ( otherCollisableShip.logic.Parent == logic.Parent && cpu != null )
            {
                Quaternion targetRotation = Quaternion.LookRotation(otherCollisableShip.shipGameObject.transform.position - shipGameObject.transform.position);
                // The rotation is set outright, not blended, so the ship snaps to face the friend
                // on every frame the contact lasts.
                shipGameObject.transform.rotation = targetRotation;
            }
        }
    }
}
