/*
 * Options state with no behaviour of its own: Initialize and Update only defer to the base state.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_Options : SyderRetroLogicState
    {

        public SyderRetroLogicState_Options(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update()
        {
            base.Update();
        }

    }
}
