/*
 * Level selection screen state: it plays the menu music, and Back returns to campaign selection.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_LevelSelection : SyderRetroLogicState
    {
        public SyderRetroLogicState_LevelSelection(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            SyderRetroAudio.Self.PlayMusic("Finally On Earth FINAL 4");
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Back()
        {
            // The state change is requested before base.Back runs, so the base handling happens
            // after the next state is set.
            Change(new SyderRetroLogicState_MainMenu_CampaignSelection(_parentGamelogic));
            base.Back();
        }

    }
}
