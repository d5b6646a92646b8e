/*
 * Player creation state. It makes sure a Player exists, forwards to ship selection, and exposes
 * the state it was entered from.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_PlayerCreation : SyderRetroLogicState
    {

        public SyderRetroLogicState_PlayerCreation(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // An existing player is kept, so returning to this screen does not discard earlier
            // choices.
            if (_parentGamelogic.player == null)
            {
                _parentGamelogic.player = new Player();
            }
        }

        public override void Update()
        {
            base.Update();
        }

        public void GoToShipSelection()
        {
            Change(new SyderRetroLogicState_ShipSelection(_parentGamelogic));
        }

        /// <summary>
        /// Returns the stored previous state as is.
        /// </summary>
        public override SyderRetroLogicState GetPreviousState()
        {
            return _previousState;
        }
    }
}
