/*
 * Ship selection state. On entry it ensures a player exists, releases any previous ship, resets
 * the player's global Points to 0 and starts its music. ChangePlayerShip swaps in a ship loaded
 * from file by name. StartGame then begins a new game, using LEVELNAME when it is set.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_ShipSelection : SyderRetroLogicState
    {

        public SyderRetroLogicState_ShipSelection(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            if (_parentGamelogic.player == null)
            {
                _parentGamelogic.player = new Player();
            }

            if (_parentGamelogic.player == null)
            {
                Trace.LogError("Go back to PlayerCreation: Non player selected");
                Change(new SyderRetroLogicState_PlayerCreation(_parentGamelogic));
                return;
            }

            // The previous ship is released before base.Initialize, so a new run never starts with
            // the old ship still attached.
            if (_parentGamelogic.player.ship != null)
            {
                _parentGamelogic.player.ship.Release();
            }

            base.Initialize();

            // Global Points are reset here, so each run chosen from this screen starts its score
            // at zero.
            SyderRetroGame.current.logic.player.globalAttributes.GetAttribute("Points").floatValue = 0;
            
            SyderRetroAudio.Self.PlayMusic("dron_space3");
        }

        public override void Update()
        {
            base.Update();
        }

        public void ChangePlayerShip(string shipName)
        {
            if (_parentGamelogic.player.ship != null)
            {
                // The old ship is stopped and the reference cleared before the new one is loaded,
                // so only one ship stays active.
                ApplicationManager.Stop(_parentGamelogic.player.ship);
                _parentGamelogic.player.ship = null;
            }
            _parentGamelogic.player.ship = GenericLogicShip.CreateFromFile<PlayerLogicShip>(shipName);
        }

        public void StartGame()
        {
            // A set LEVELNAME starts the game on that level; when it is empty, the error is logged
            // and the default NewGame path is used instead.
            if (SyderRetroLogicState_Game.LEVELNAME != string.Empty)
            {
                this._parentGamelogic.NewGameSelectingLevelFromLEVELNAME();
            }
            else
            {
                Trace.LogError("Level name not initialized");
                this._parentGamelogic.NewGame();
            }
        }

        public override void Back()
        {
            base.Back();
        }

        public void BackToLevelSelection()
        {
            Change(new SyderRetroLogicState_LevelSelection(_parentGamelogic));
        }
    }
}
