/*
 * Main menu state that plays the menu music. Its navigation methods switch to the player creation
 * or credits states. Back does not change state at all; it only notifies OnQuit subscribers.
 */
using UnityEngine;

namespace SyderRetro
{
    public class SyderRetroLogicState_MainMenu : SyderRetroLogicState
    {
        public delegate void MainMenuEvent();
        public event MainMenuEvent OnQuit;

        public SyderRetroLogicState_MainMenu(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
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

        public void GoToOptions()
        {
            // This leads to the player creation state, not to the Options state.
            Change(new SyderRetroLogicState_PlayerCreation(_parentGamelogic));
        }

        public void GoToCredits()
        {
            Change(new SyderRetroLogicState_Credits(_parentGamelogic));
        }

        public override void Back()
        {
            // The null check skips the call when nothing has subscribed, since raising an empty
            // event would throw. base.Back is not called.
            if (OnQuit != null)
            {
                OnQuit();
            }
        }

    }
}
