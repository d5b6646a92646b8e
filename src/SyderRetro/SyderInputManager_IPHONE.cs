// Input method for iPhone
using UnityEngine;

using System.Collections.Generic;

using telvaTro.Processes;
using telvaTro.Services;




namespace SyderRetro
{
    /// <summary>
    /// Input system for Syder Retro.
    /// </summary>
    public class SyderInputManager_IPHONE : Process, ISyderInputManager, IService
    {
        /// <summary>
        /// The getters and UpdateDoubleTap treat a null area as no input.
        /// </summary>
        protected GUI2DSwipeTouchArea _swipeArea;
        protected GUI2DFireTouchArea _fireArea;
        protected GUI2DBombTouchArea _bombArea;
        protected GUI2DSwitchTouchArea _switchArea;
        protected GUI2DBackTouchArea _backArea;
        protected GUI2DMoveTouchArea _moveArea;
        protected GUI2DBackTouchArea _styleArea;

        /// <summary>
        /// Set by hSwitch and cleared by UpdateDoubleTap once OnChangeDirection has been raised, so
        /// one switch release gives one direction change.
        /// </summary>
        protected bool _doubleTap;
        
        public SyderInputManager_IPHONE()
        {
            // Registers the object both as the ISyderInputManager service and in the process list.
            // Destroy removes the service entry again.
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

            // The touch HUD is brought in line with the current logic state every frame. Each
            // Initialize method returns early when its area exists, and each Destroy method does
            // nothing when the area is null. As a result, areas are built once on entering a state
            // and torn down on leaving it.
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
            // The service entry is removed first, then the touch areas, and base.Destroy runs
            // last.
            ApplicationManager.Services.Remove(this);

            DestroyGameMobileInputHud();
            DestroyShipSelectionMobileInputHud();
            
            base.Destroy();
        }

        protected void InitializeGameMobileInputHud()
        {
            if (_styleArea == null)
            {
                // Builds a 32-pixel square against the right edge; on a 960-pixel-wide screen it
                // spans x 928 to 960. Releasing it switches the graphics style through hStyle.
                _styleArea = new GUI2DBackTouchArea(new Rect(Screen.width - 32, 0, 32, 32));
                _styleArea.OnUp += hStyle;
            }
        }

        protected void DestroyGameMobileInputHud()
        {
            if (_styleArea != null)
            {
                // The handler is removed before the area is destroyed and the field set to null.
                // The next InitializeGameMobileInputHud then builds a fresh area.
                _styleArea.OnUp -= hStyle;
                _styleArea.Destroy();
                _styleArea = null;
            }
        }

        protected void InitializeShipSelectionMobileInputHud()
        {
            if (_swipeArea == null)
            {
                // The swipe area covers the whole screen, so any touch during ship selection is
                // read by it as a swipe or a tap.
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
                Vector3 newVector = Vector3.zero;

                // Device tilt drives movement: the negated acceleration.y goes to x,
                // acceleration.x goes to z, and any vector longer than 1 is scaled to length 1.
                // For example, acceleration (1, -1) gives (1, 0, 1) with squared length 2, which
                // is normalised to about (0.71, 0, 0.71) and returned as (0.71, 0.71, 0).
                // Acceleration (0.6, -0.8) has length exactly 1 and comes back as (0.8, 0.6, 0).
                newVector.x = -Input.acceleration.y;
                newVector.z = Input.acceleration.x;
                
                if (newVector.sqrMagnitude > 1) // caped at 1
                {
                    newVector.Normalize();
                }
                
                return new Vector3(newVector.x, newVector.z, 0);
            }
        }

        public bool FireButtonPressed
        {
            get
            {                
                // Fire is reported as held on every read, without any touch area involved.
                return true;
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
            // Nothing is raised while there is no switch area.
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

        


        //IPHONE FUNCTIONS
        public void hButtonPressed()
        {
        }

        public void hSwipe(float sign)
        {
            if (OnSwipe != null)
            {
                OnSwipe(sign);
            }
        }

        /// <summary>
        /// The sign from the swipe area is dropped because OnTap carries no argument.
        /// </summary>
        public void hTap(float sign)
        {
            if (OnTap != null)
            {
                OnTap();
            }
        }

        public void hBack()
        {
            // Back acts only while the game state is current; other states ignore it.
            if (SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
            {
                ((SyderRetroLogicState_Game)SyderRetroGame.current.logic.StateManager.Current).Back();
            }

        }

        public void hStyle()
        {
            // The style switch goes straight to the view rather than through
            // OnChangeGraphicsStyle.
            SyderRetroGame.current.view.hGraphicsStyleSwitch();
        }
        public void hSwitch()
        {
            // Only a flag is set here. OnChangeDirection is raised later, when UpdateDoubleTap
            // next runs from Update.
            _doubleTap = true;
        }
    }
}
