/*
 * Score submission state; on exit it detaches the leaderboard data provider's observers so they
 * stop receiving updates.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_SendScore : SyderRetroLogicState
    {
        public SyderRetroLogicState_SendScore(SyderRetroLogic parentGameLogic)
            : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        
        public override void Destroy()
        {
            LeaderBoardManager.Self.dataProvider.ClearObsevers();
            base.Destroy();
        }
    }
}
