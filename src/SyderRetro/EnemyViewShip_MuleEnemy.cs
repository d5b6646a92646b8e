/*
 * Enemy view that forwards to the base, except while it stays in contact with another ship. During
 * that contact it also jitters sideways by a random amount each frame.
 */
namespace SyderRetro
{
    using System;
    using UnityEngine;

    public class EnemyViewShip_MuleEnemy : EnemyViewShip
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

        protected override void hCollisionStayWithShip(GenericViewShip otherCollidableShip)
        {
            base.hCollisionStayWithShip(otherCollidableShip);

            // Integer range of -40 to 39 units per second along local X; at 60 fps a draw of 30
            // moves 0.5 units.
            _shipGameObject.transform.Translate(UnityEngine.Random.Range(-40, 40) * Time.deltaTime, 0, 0);
        }
    }
}
