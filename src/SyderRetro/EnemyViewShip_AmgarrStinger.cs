/*
 * Stinger view that gives each ship a random starting roll of 0 to 300 and a roll speed of 100 to
 * 125 per second. The speed is added to the inherited _rollAmount every frame.
 */
using System;
using UnityEngine;
using telvaTro.Utils;

namespace SyderRetro
{
    public class EnemyViewShip_AmgarrStinger : EnemyViewShip
    {
        private float rollSpeed;


        public override void Initialize()
        {
            base.Initialize();
            _rollAmount = UnityEngine.Random.Range( 0f, 300f );
            rollSpeed = 100f + UnityEngine.Random.Range( 0f, 25f );
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
        }

        public override void Update()
        {
            base.Update();
            _rollAmount += rollSpeed * Time.deltaTime;
        }


        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }
    }
}
