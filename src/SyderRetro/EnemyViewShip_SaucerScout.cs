/*
 * Enemy view that spins its "shipPartsContainer/saucer/disc" child about local Z at 400 degrees
 * per second, whether on or off screen.
 */
namespace SyderRetro
{
    using UnityEngine;

    public class EnemyViewShip_SaucerScout : EnemyViewShip
    {
        protected Transform _disc;
        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void SetUpLogic()
        {
            base.SetUpLogic();
            _disc = _shipGameObject.transform.Find("shipPartsContainer/saucer/disc");
        }

        public override void Update()
        {
            base.Update();

            // Transform.Find returns null for a missing path, so ships without the disc skip the
            // spin.
            if (_disc != null)
            {
                _disc.transform.Rotate(0, 0, Time.deltaTime * 400);
            }
        }
    }
}
