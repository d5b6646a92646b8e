/*
 * Outro state for a won level: it marks the result as a win for badges, then on exit saves the
 * power-up state for the next level and carries the ship attributes over.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_LevelOutro_Win : SyderRetroLogicState_LevelOutro
    {
        public SyderRetroLogicState_LevelOutro_Win(SyderRetroLogic parentGameLogic):base(parentGameLogic)
        {
        }

        /// <summary>
        /// Must be set before this state is destroyed, since Destroy passes it to SavePowerUpState;
        /// otherwise the empty default is used.
        /// </summary>
        public static string NEXTLEVELNAME = string.Empty;
        public static string NEXTSTATENAME = string.Empty;

        public override void Initialize()
        {
            // Set before base.Initialize so ProcessBadges evaluates win-dependent badges with this
            // result.
            SyderRetroBadgeLogic.WIN = true;
            base.Initialize();
            SyderRetroAudio.Self.PlayMusic("spinoff_long");
            SyderRetroGame.current.logic.metrics.PlayerWinsLevel(SyderRetroGame.current.logic.player.ship.Def.ID);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Destroy()
        {
            SyderRetroStats.Self.SavePowerUpState(NEXTLEVELNAME);
            SyderRetroStats.Self.SetUpPlayerShipAttributesForNextLevel();
            base.Destroy();
        }
    }
}
