/*
 * Enemy turret view that tracks the player with its head in one state and, in PLAYER_IN_AREA_1,
 * shakes, lunges and recovers on a timed cycle. Outside that state, the ship's position is saved
 * as the anchor for the cycle. _trembleCount carries the cycle's clock across frames.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_AmgarrBullTurret : EnemyViewShip
    {
        protected Transform _head;
        protected Transform _headTurret;
        /// <summary>
        /// Saved every frame while not in PLAYER_IN_AREA_1, so the cycle starts from where the ship
        /// was when the state began.
        /// </summary>
        protected Vector3 _originalPosition;
        /// <summary>
        /// Cycle clock in seconds: 0 to 1.5 shakes and 1.5 to 2.5 lunges. A reset to -5 then gives
        /// five seconds of easing back before the next shake.
        /// </summary>
        protected float _trembleCount;

        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void SetUpLogic()
        {
            base.SetUpLogic();
           
            _head = _shipGameObject.transform.FindChild("shipPartsContainer/hull/head");
            _headTurret = _head.transform.FindChild("hturret");
        }
        public override void Update()
        {
            base.Update();

            if ( PlayerViewShip.current.shipGameObject==null )
            {
                return;
            }

            _head.transform.localPosition = new Vector3( 0f, 4f, 0f );

            var _current = (StateScriptableObjectState)_logic.StateManager.Current;
            
            if ( _current.Def.ID == "PLAYER_IN_AREA" )
            {
                Quaternion targetRotation = Quaternion.LookRotation( PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position );
                _head.transform.rotation = Quaternion.Slerp( _head.transform.rotation, targetRotation, Time.deltaTime * 3f );

                _headTurret.transform.localRotation = Quaternion.Euler( 270f, 180f,0f );
            }


            if ( _current.Def.ID == "PLAYER_IN_AREA_1" )
            {
                _trembleCount += Time.deltaTime;
                
                // The first entry starts at zero, so the shake begins at once; later cycles start
                // at -5 and spend the negative range recovering.
                if ( _trembleCount < 1.5 )
                {
                    // The jitter amplitude equals the clock value, so at 1.2 s the offset on x and
                    // z can reach 1.2 units.
                    if ( _trembleCount >= 0f )
                    {
                        // The jitter goes either way around the original position.
                        _shipGameObject.transform.position = _originalPosition + new Vector3( Random.Range(-1f,1f) * _trembleCount, 0f, Random.Range(-1f,1f) * _trembleCount );
                    }
                    else
                    {
                        _shipGameObject.transform.position = Vector3.Lerp( _shipGameObject.transform.position, _originalPosition, 0.8f*Time.deltaTime);
                    }

                }
                else if ( _trembleCount < 2.5 )
                {
                    // Eases toward a point 200 units left of the anchor, covering about 1.3% of
                    // the gap per frame at 60 fps.
                    _shipGameObject.transform.position = Vector3.Lerp( _shipGameObject.transform.position, _originalPosition + Vector3.left*200f, 0.8f*Time.deltaTime);
                }
                else
                {
                    _trembleCount = -5f;
                }
            }
            else
            {
                _originalPosition = _shipGameObject.transform.position;
            }
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }

        protected override void hCollisionEnterWithBullet( Bullet otherCollisableBullet )
        {
            base.hCollisionEnterWithBullet(otherCollisableBullet);

        }

    }
}
