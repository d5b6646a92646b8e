/*
 * Aims and spins a beam turret's head according to the ship's current state ID, and does nothing
 * while the player ship has no object. SetUpLogic finds the head and turret transforms that Update
 * moves each frame.
 */
using UnityEngine;

namespace SyderRetro
{
    public class EnemyViewShip_AmgarrBeamTurret : EnemyViewShip
    {
        protected Transform _head;
        protected Transform _headTurret;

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

            // The head's local position is pinned every frame, before any state rotates it.
            _head.transform.localPosition = new Vector3( 0f, 4f, 0f );

            // The state manager's current state must be a StateScriptableObjectState, or this cast
            // throws.
            var _current = (StateScriptableObjectState)_logic.StateManager.Current;
            
            if ( _current.Def.ID == "PLAYER_IN_AREA" )
            {
                Quaternion targetRotation = Quaternion.LookRotation( PlayerViewShip.current.shipGameObject.transform.position - _head.transform.position );
                // Slerping by deltaTime*3 closes about 5% of the remaining angle per frame at 60
                // fps, easing the head toward the player.
                _head.transform.rotation = Quaternion.Slerp( _head.transform.rotation, targetRotation, Time.deltaTime * 3f );

                _headTurret.transform.localRotation = Quaternion.Euler( 270f, 180f,0f );
            }

            if ( _current.Def.ID == "PLAYER_IN_AREA_2" )
            {
                _head.transform.Rotate(0f, 1000f*Time.deltaTime, 0f );
                _headTurret.transform.localRotation = Quaternion.Euler( 270f, 180f,0f );
            }

            if ( _current.Def.ID == "PLAYER_IN_AREA_3" )
            {
                // The ship sways by a cosine of game time in degrees per frame and drifts 20 units
                // per second along its local negative x axis, while the head spins at 2000 degrees
                // per second.
                _shipGameObject.transform.Rotate(0f, 2f*Mathf.Cos(Time.time),0f );
                _shipGameObject.transform.Translate(-20*Time.deltaTime,0f, 0f );

                _head.transform.Rotate(0f, 2000f*Time.deltaTime, 0f );
                _headTurret.transform.localRotation = Quaternion.Euler( 270f, 180f,0f );
            }
        }

        public override void ChangeDirection(int dir)
        {
            base.ChangeDirection(dir);
        }
    }
}
