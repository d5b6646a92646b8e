/*
 * Loading state: on entry it fills the bullet pools ahead of play, and it writes a trace line on
 * each update.
 */
using UnityEngine;

namespace SyderRetro 
{
    public class SyderRetroLogicState_PreLoader : SyderRetroLogicState
    {
	    public SyderRetroLogicState_PreLoader(SyderRetroLogic parentGameLogic):base(parentGameLogic)
	    {
	    }
    	
        public override void Initialize()
        {
            base.Initialize();
            BulletFactory.Self.PreloadPools();
        }

        public override void Update()
        {
            base.Update();
            // Logs on every Update call for as long as this state is active.
            Trace.Log("PreLoader");
        }
    }
}
