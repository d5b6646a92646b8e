/*
 * Base end-of-level state shared by the win and lose outros. On entry it captures the level and
 * match Points, runs badge processing, and folds the level stats into the match stats. It then
 * clears pending events and records the level play time.
 */
using UnityEngine;
using telvaTro.Events;

namespace SyderRetro
{
    public class SyderRetroLogicState_LevelOutro : SyderRetroLogicState
    {
        protected float ScoreToAdd;
        public float lastLevelPoints;
        public float lastGlobalPoints;
        public float currentAccuracyMul;
        public float currentPointByAccuracyMul;
        public float currentLevelTimeMul;
        public float currentPointByLevelTimeMul;
        public float currentUnscarredMul;
        public float currentPointByUnscarredMul;

        public SyderRetroLogicState_LevelOutro(SyderRetroLogic parentGameLogic):base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // These are read before ProcessBadges and the level-to-match dump run, so the values
            // from before those steps stay available.
            lastLevelPoints = SyderRetroStats.Self.GetLevelStat("Points").floatValue;
            lastGlobalPoints = SyderRetroStats.Self.GetMatchStat("Points").floatValue;
            
            SyderRetroStats.Self.ProcessBadges();
            SyderRetroStats.Self.DumpLevelStatsToMatchStatsAdding();

            EventManager eventMngr = ApplicationManager.Services.Get<IEventManager>() as EventManager;
            eventMngr.Clear();

            SyderRetroGame.current.logic.metrics.LevelPlayTime(SyderRetroLogicState_Game.LEVELNAME, LevelLogic.current.timeLine.time);
        }

        public override void Update()
        {
        }
    }
}
