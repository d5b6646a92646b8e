// Input method for mobile devices
using UnityEngine;

using System.Collections.Generic;

using telvaTro.Processes;
using telvaTro.Services;


namespace SyderRetro
{
    public class SyderInputManager_MOBILE : Process, ISyderInputManager, IService
    {
        /// <summary>
        /// Each area is created on entering its logic state and is destroyed and set to null on
        /// leaving it. The getters read a null area as no input.
        /// </summary>
        protected GUI2DSwipeTouchArea _swipeArea;
        protected GUI2DFireTouchArea _fireArea;
        protected GUI2DBombTouchArea _bombArea;
        protected GUI2DSwitchTouchArea _switchArea;
        protected GUI2DBackTouchArea _backArea;
        protected GUI2DMoveTouchArea _moveArea;
        protected GUI2DBackTouchArea _styleArea;

        /// <summary>
        /// Set by hSwitch and cleared once UpdateDoubleTap has raised OnChangeDirection, so one
        /// switch release gives one direction change.
        /// </summary>
        protected bool _doubleTap;
        
        public SyderInputManager_MOBILE()
        {
            // Registers the object as the ISyderInputManager service and in the process list.
            // Destroy removes the service entry.
            ApplicationManager.Services.Add<ISyderInputManager>(this);
            ApplicationManager.Processes.Add(this);
        }
        
        public event ISyderInputManagerEvent OnChangeDirection;
        public event ISyderInputManagerEvent OnChangeGraphicsStyle;
        
        public event ISyderInputManagerEvent OnTap;
        public event ISyderInputManagerEventScalar OnSwipe;

        public override void Initialize()
        {
            base.Initialize();
            
            Input.multiTouchEnabled = true;
        }

        public override void Update()
        {
            base.Update();

            // The HUD follows the logic state every frame. The null checks in the Initialize and
            // Destroy methods mean areas are built once per entry into a state and removed on
            // leaving it.
            if (SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
            {
                InitializeGameMobileInputHud();
            }
            else
            {
                DestroyGameMobileInputHud();
            }

            if (SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_ShipSelection)
            {
                InitializeShipSelectionMobileInputHud();
            }
            else
            {
                DestroyShipSelectionMobileInputHud();
            }

            UpdateDoubleTap();
            UpdateGraphicsStyle();
        }

        public override void Destroy()
        {
            // The service entry is removed before the touch areas are torn down, and base.Destroy
            // runs last.
            ApplicationManager.Services.Remove(this);

            DestroyGameMobileInputHud();
            DestroyShipSelectionMobileInputHud();
            
            base.Destroy();
        }

        protected void InitializeGameMobileInputHud()
        {
            if (_moveArea == null)
            {
                // Game HUD layout, worked for a 960x640 screen: move (480, 320, 480, 320), bomb
                // (0, 320, 240, 160), fire (0, 480, 160, 160), switch (160, 480, 240, 160) just
                // right of fire, back (0, 0, 32, 32) and style (928, 0, 32, 32). The divisions are
                // on integers, so odd screen sizes round down.
                _moveArea = new GUI2DMoveTouchArea(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 2, Screen.height / 2));
            }

            if (_fireArea == null)
            {
                _fireArea = new GUI2DFireTouchArea(new Rect(0, Screen.height / 2 + Screen.height / 4, 160, Screen.height / 4));
                // The bomb area is created under the fire area's null check, so the two are built
                // together. DestroyGameMobileInputHud sets both to null, which keeps them in step.
                _bombArea = new GUI2DBombTouchArea(new Rect(0, Screen.height / 2, Screen.width / 4, Screen.height / 4));
            }

            if (_backArea == null)
            {
                _backArea = new GUI2DBackTouchArea(new Rect(0, 0, 32, 32));
                // Releasing the back square calls hBack, which acts only in the game state.
                _backArea.OnUp += hBack;
            }

            if (_styleArea == null)
            {
                _styleArea = new GUI2DBackTouchArea(new Rect(Screen.width - 32, 0, 32, 32));
                // Releasing this square switches the graphics style directly through the view.
                _styleArea.OnUp += hStyle;
            }

            if (_switchArea == null)
            {
                _switchArea = new GUI2DSwitchTouchArea(new Rect(160, Screen.height / 2 + Screen.height / 4, Screen.width / 4, Screen.height / 4));
                // A release sets _doubleTap through hSwitch. UpdateDoubleTap then raises
                // OnChangeDirection on its next run.
                _switchArea.OnUp += hSwitch;
            }
        }

        protected void DestroyGameMobileInputHud()
        {
            if (_moveArea != null)
            {
                _moveArea.Destroy();
                _moveArea = null;
            }
            if (_fireArea != null)
            {
                _fireArea.Destroy();
                _fireArea = null;
            }
            if (_switchArea != null)
            {
                _switchArea.Destroy();
                _switchArea = null;
            }
            if (_bombArea != null)
            {
                _bombArea.Destroy();
                _bombArea = null;
            }
            if (_backArea != null)
            {
                // The handler is removed before the area is destroyed, and the field is set to
                // null so the next game HUD builds a fresh one.
                _backArea.OnUp -= hBack;
                _backArea.Destroy();
                _backArea = null;
            }
            if (_styleArea != null)
            {
                _styleArea.OnUp -= hStyle;
                _styleArea.Destroy();
                _styleArea = null;
            }
        }

        protected void InitializeShipSelectionMobileInputHud()
        {
            if (_swipeArea == null)
            {
                // Builds a full-screen area, so any touch during ship selection is read as a swipe
                // or a tap.
                _swipeArea = new GUI2DSwipeTouchArea(new Rect(0, 0, Screen.width, Screen.height));
                _swipeArea.OnSwipe += hSwipe;
                _swipeArea.OnTap += hTap;
            }
        }

        protected void DestroyShipSelectionMobileInputHud()
        {
            if (_swipeArea != null)
            {
                _swipeArea.Destroy();

                _swipeArea.OnSwipe -= hSwipe;
                _swipeArea.OnTap -= hTap;

                _swipeArea = null;
            }
        }

        public Vector3 MoveVector
        {
            get
            {
                if (_moveArea == null)
                {
                    return Vector3.zero;
                }
                // The move area's vector is turned into game axes as (-y, x, 0) without any
                // capping. For example, a move vector of (0.5, 1) gives (-1, 0.5, 0).
                return new Vector3(-_moveArea.MoveVector.y, _moveArea.MoveVector.x, 0);
            }
        }

        public bool FireButtonPressed
        {
            get
            {
                if (_fireArea == null)
                {
                    return false;
                }
                // This is a held state rather than a press edge, so it stays true for as long as
                // the fire area is pressed.
                return _fireArea.IsPressed;
            }
        }

        public bool BombButtonPressed
        {
            get
            {
                if (_bombArea == null)
                {
                    return false;
                }
                return _bombArea.IsPressed;
            }
        }

        protected void UpdateDoubleTap()
        {
            // No direction change is raised while there is no switch area.
            if (_switchArea == null)
            {
                return;
            }

            if (_doubleTap)
            {
                if (OnChangeDirection != null)
                {
                    OnChangeDirection();
                }
                _doubleTap = false;
            }
        }

        protected void UpdateGraphicsStyle()
        {
        }




        public void hButtonPressed()
        {
        }
        
        public void hSwipe(float sign)
        {
            // Forwards the swipe sign unchanged to subscribers; nothing happens when there are
            // none.
            if (OnSwipe != null)
            {
                OnSwipe(sign);
            }

        }

        public void hTap(float sign)
        {
            // The sign is dropped because OnTap carries no argument.
            if (OnTap != null)
            {
                OnTap();
            }
        }

        public void hBack()
        {
            if (SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
            {
                ((SyderRetroLogicState_Game)SyderRetroGame.current.logic.StateManager.Current).Back();
            }

        }

        public void hStyle()
        {
            // Calls the view directly rather than raising OnChangeGraphicsStyle.
            SyderRetroGame.current.view.hGraphicsStyleSwitch();
        }
        public void hSwitch()
        {
            _doubleTap = true;
        }
    }
}
