/*
 * Friendly boss view that spawns particle prefabs on ship contact and bullet hits, and ignores
 * lingering contact with friends. On death it leaves explosion particles at its position, flashes
 * a white fade-out capped at 0.4 alpha and adds 6 to the camera shake.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class FriendlyViewShip_Boss01 : FriendlyViewShip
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

            // Runs on every frame of contact, so each frame spawns one instance at the other
            // ship's position, with an AutoDestroyScript duration of 0.5.
            GameObject go = ResourcesManager.Self.LoadCommonPreafab("Particles01");
            go.transform.position = otherCollidableShip.shipGameObject.transform.position;
            go.AddComponent<AutoDestroyScript>().duration = 0.5f;

            
        }

        

        /// <summary>
        /// Empty and without a base call, so the base handling of lingering friendly contact does
        /// not run.
        /// </summary>
        protected override void hCollisionStayWithShipFriend(GenericViewShip otherCollidableShip)
        {
        }

        protected override void hCollisionEnterWithBullet(Bullet otherCollidableBullet)
        {
            // Both effects spawn at the bullet's position before the base handles the hit.
            GameObject go = ResourcesManager.Self.LoadCommonPreafab("Particles02");
            go.transform.position = otherCollidableBullet.GetPosition();

            go = ResourcesManager.Self.LoadCommonPreafab("ExploBase");
            go.transform.position = otherCollidableBullet.GetPosition();
            

            base.hCollisionEnterWithBullet(otherCollidableBullet);
        }

        protected override void ShipDeath()
        {
            if (_shipGameObject != null)
            {
                GameObject particles = ResourcesManager.Self.LoadCommonPreafab("ExploBlood");
                // Parenting then zeroing the local position puts the particles at the ship's
                // origin; unparenting leaves them there as independent objects.
                particles.transform.parent = _shipGameObject.transform;
                particles.transform.localPosition = Vector3.zero;
                particles.transform.parent = null;
            }

            QuadFaderScript faderScript = QuadFaderScript.CreateFadeOut();
            faderScript.color = Color.white;
            faderScript.maxAlpha = 0.4f;
            GameCameraView.shakeForce += 6;
            base.ShipDeath();
        }
    }
}
