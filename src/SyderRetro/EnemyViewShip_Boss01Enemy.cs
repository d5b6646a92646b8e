/*
 * Enemy view whose overrides forward to the base, except death. Death first starts a white
 * fade-out capped at 0.4 alpha and adds 6 to the camera shake, then runs the base death.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_Boss01Enemy : EnemyViewShip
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

        protected override void ShipDeath()
        {
            QuadFaderScript faderScript = QuadFaderScript.CreateFadeOut();
            faderScript.color = Color.white;
            faderScript.maxAlpha = 0.4f;
            // Added rather than assigned, so it stacks with shake already pending.
            GameCameraView.shakeForce += 6;
            base.ShipDeath();
        }
    }
}
