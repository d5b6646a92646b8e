/*
 * Campaign selection state that sits between the main menu and level selection: forward goes to
 * LevelSelection and Back returns to MainMenu.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_MainMenu_CampaignSelection : SyderRetroLogicState
    {
        public SyderRetroLogicState_MainMenu_CampaignSelection(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            SyderRetroAudio.Self.PlayMusic("Finally On Earth FINAL 4");
        }

        public void GoToNewGame()
        {
            Change(new SyderRetroLogicState_LevelSelection(_parentGamelogic));
        }

        public override void Back()
        {
            // Changes to MainMenu first and then runs the base Back handling.
            Change(new SyderRetroLogicState_MainMenu(_parentGamelogic));
            base.Back();
        }

    }
}
