/*
 * Outro state for a lost level: it marks the result as a loss for badges, plays the outro music
 * and records the defeat metric.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_LevelOutro_Lose : SyderRetroLogicState_LevelOutro
    {
        AttributeLogic _lifes;

        public SyderRetroLogicState_LevelOutro_Lose(SyderRetroLogic parentGameLogic):base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            // Must come before base.Initialize, which runs ProcessBadges, so win-dependent badges
            // see the loss.
            SyderRetroBadgeLogic.WIN = false;
            base.Initialize();
            SyderRetroAudio.Self.PlayMusic("spinoff_long");

            SyderRetroGame.current.logic.metrics.PlayerDefeatLevel(SyderRetroGame.current.logic.player.ship.Def.ID);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Destroy()
        {
            // Ship attributes are reset for the next attempt first, and then the ship's definition
            // components are rebuilt to match.
            SyderRetroStats.Self.SetUpPlayerShipAttributesForNextLevelOnLose();
            SyderRetroGame.current.logic.player.ship.SetupDefComponents();
            base.Destroy();
        }
    }
}
