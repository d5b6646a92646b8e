// Input method for PC
using UnityEngine;

using System.Collections.Generic;

using telvaTro.Processes;
using telvaTro.Services;

namespace SyderRetro
{
    /// <summary>
    /// Input system for Syder Retro.
    /// </summary>
    public class SyderInputManager_PC : Process, ISyderInputManager, IService
    {
        protected int _doubleTapKey;
        protected float _doubleTapCount;
        
        public SyderInputManager_PC()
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
        }

        public override void Update()
        {
            base.Update();
            
            UpdateDoubleTap();
            UpdateGraphicsStyle();
        }

        public override void Destroy()
        {
            ApplicationManager.Services.Remove(this);

            base.Destroy();
        }

        public Vector3 MoveVector
        {
            get
            {
                // Raw axes give -1, 0 or 1 from keys, with no smoothing. Vertical fills x and
                // Horizontal fills y. Diagonal input is not capped: (1, 1, 0) has a length of
                // about 1.41.
                return new Vector3(Input.GetAxisRaw("Vertical"), Input.GetAxisRaw("Horizontal"), 0);
            }
        }

        public bool FireButtonPressed
        {
            get
            {
                // GetButton is true on every frame the button is held.
                return Input.GetButton("Fire");
            }
        }

        public bool BombButtonPressed
        {
            get
            {
                // Bomb input is ignored while the current level's timeline time is below 2, and it
                // is not blocked when there is no current level. GetButtonDown is true only on the
                // frame of the press, so holding the button reports a single press.
                if (LevelLogic.current != null && LevelLogic.current.timeLine.time < 2)
                {
                    return false;
                }
                return Input.GetButtonDown("Special");
            }
        }

        protected void UpdateDoubleTap()
        {
            // The Flip button raises OnChangeDirection at once, without the flag the touch
            // managers use.
            if (Input.GetButtonDown("Flip"))
            {
                if (OnChangeDirection != null)
                {
                    OnChangeDirection();
                }
            }
        }

        protected void UpdateGraphicsStyle()
        {
            // The V key raises OnChangeGraphicsStyle instead of calling the view directly.
            if (Input.GetKeyDown(KeyCode.V))
            {
                if (OnChangeGraphicsStyle != null)
                {
                    OnChangeGraphicsStyle();
                }
            }
        }
    }
}
