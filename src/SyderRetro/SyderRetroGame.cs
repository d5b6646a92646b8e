// Syder Retro Framework - Game Class
//
// Implement the core concept of the framework.
using System;

using UnityEngine;

using telvaTro.Processes;
using telvaTro.Services;
using telvaTro.XMLScript;

using SyderRetro;

/// <summary>
/// Each time its camera finishes rendering, this draws a small red triangle in screen pixels.
/// Without a material it logs an error on every render and draws nothing.
/// </summary>
public class GLscript : MonoBehaviour
{
    public Material mat;//please make a material in the inspector of color red

    void OnPostRender()
    {
        if (!mat)
        {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }
        GL.PushMatrix();
        mat.SetPass(0);
        // LoadPixelMatrix maps one unit to one pixel with (0, 0) at the bottom-left. The vertices
        // (0,0), (0,10) and (10,10) therefore make a 10-pixel triangle in that corner. Push and
        // PopMatrix restore the GL matrices for other rendering.
        GL.LoadPixelMatrix(0, Screen.width, 0, Screen.height);
        GL.Color(Color.red);
        GL.Begin(GL.TRIANGLES);
        GL.Vertex3(0, 0, 0);
        GL.Vertex3(0, 10, 0);
        GL.Vertex3(10, 10, 0);
        GL.End();
        GL.PopMatrix();
    }
}

/// <summary>
/// Monobehaviour instance of the game. Used to initialize the system.
/// </summary>
public class Tester : MonoBehaviour
{
    private SyderRetroGame game;

    /// <summary>
    /// Update drives the game only while this flag is true, and InitMe sets it once the game
    /// exists. Because the flag is public and static, it can also be cleared from elsewhere to stop
    /// the updates.
    /// </summary>
    public static bool resolutionChanged= false;
    

    void Start()
    {
        OptionsManager.loadOptions(false);
        
        Screen.showCursor = false;
        Screen.lockCursor = true;
        InitMe();
    }

    void InitMe()
    {
        // ApplicationManager is initialised and updated once before the game is built, because the
        // game's constructor registers services and runs the script manager through it.
        ApplicationManager.Initialize();
        ApplicationManager.Update();
        game = new SyderRetroGame();

        resolutionChanged = true;
    }

    void Update()
    {
        if (resolutionChanged)
        {
            // The cursor lock is restored on any frame where it has been lost.
            if (!Screen.lockCursor)
            {
                Screen.lockCursor = true;
            }
            // ApplicationManager is updated before the game on every frame.
            ApplicationManager.Update();
            game.Update();
        }
    }

    void OnDestroy()
    {
        // hard coded value, 4/3, 16/9 ...
        Screen.SetResolution(640, 480, false);
    }
}

namespace SyderRetro
{
    /// <summary>
    /// Describe the Game.
    /// </summary>
    public class SyderRetroGame : telvaTro.Processes.IProcess, IService
    {
        // constants
        public static bool PRELOAD_DEFS = true;
        /// <summary>
        /// ResourcesManager's constructor reads these two flags to decide whether to preload prefab
        /// folders and sounds.
        /// </summary>
        public static bool PRELOAD_PREFABS = true;
        public static bool PRELOAD_AUDIO = true;
        private const bool PRELOAD = true;
        private const bool prepre = true;

        /// <summary>
        /// These static flags are never assigned here, so they start false. PRELOAD_TEXTURES must
        /// be set before ResourcesManager is first used for prefab texture preloading to run.
        /// </summary>
        public static bool DEBUG;
        public static bool GODMODE;
        public static bool PRELOAD_TEXTURES;

        private static SyderRetroGame _current;
        public static SyderRetroGame current
        {
            get
            {
                return _current;
            }
        }

        public SyderRetroGame()
        {
            // current is set before Initialize runs, so any code reached from Initialize that
            // reads SyderRetroGame.current gets this instance.
            _current = this;
            Initialize();
        }

        //////////////////

        #region IProcess meth

        public bool ignorePause
        {
            get
            {
                // This process always reports that pause applies to it.
                return false;
            }
        }

        //////////////////
        #endregion

        protected SyderRetroLogic _logic;
        public SyderRetroLogic logic
        {
            get
            {
                return _logic;
            }
        }

        protected SyderRetroView _view;
        public SyderRetroView view
        {
            get
            {
                return _view;
            }
        }

        protected bool _paused;
        public bool paused
        {
            get
            {
                return _paused;
            }
        }

        protected CameraManager _cameraManager;
        public CameraManager cameraManager
        {
            get
            {
                return _cameraManager;
            }
        }

        #region IProcess meth
        public void Initialize()
        {
            ScriptManager.Locator.AddExternalLocator(new ScriptApplicationManagerLocator());
            ApplicationManager.Run(new ScriptManager("Assets/Resources/Alias.xml"));

            // Scripts reach Pause, Resume and the other methods through "SR", the GAME alias.
            ApplicationManager.Services.Add("SR", this);
            // The texts are in the language the config names.
            Localization.Self.Initialize(SyderRetroDef.Self.Config.Options.TextLanguageID.Value, Localization.DEFAULT_DICTIONARY_ID);
            // The camera manager exists before logic and view are constructed, and logic is built
            // before view.
            _cameraManager = new CameraManager();

            _logic = new SyderRetroLogic(this);
            _view = new SyderRetroView(this);
        }

        public void Update()
        {
            // Logic is updated before view each frame, and Destroy tears them down in the same
            // order.
            _logic.Update();
            _view.Update();
        }

        public void Destroy()
        {
            _logic.Destroy();
            _view.Destroy();
        }
        #endregion

        //called from Compiler
        public void Pause2(string cacca)
        {
            // Pause2 and Resume2 ignore their string argument. Unlike Pause, they never trigger a
            // garbage collection.
            _paused = true;
            ApplicationManager.PAUSE_PROCESSES = true;
        }

        //called from Compiler
        public void Resume2(string cacca)
        {
            _paused = false;
            ApplicationManager.PAUSE_PROCESSES = false;
        }

        //called from Compiler
        public void Pause()
        {
            // A collection runs only on the change from running to paused; calling Pause while
            // already paused skips it.
            if (!_paused)
            {
                System.GC.Collect();
            }
            _paused = true;
            ApplicationManager.PAUSE_PROCESSES = true;
        }

        //called from Compiler
        public void Resume()
        {
            _paused = false;
            ApplicationManager.PAUSE_PROCESSES = false;
        }

        //called from Compiler
        public void Pause_Resume()
        {
            // Toggles between the two states, so Pause's collection happens only when the game is
            // actually being paused.
            if (_paused)
            {
                Resume();
            }
            else
            {
                Pause();
            }

        }

        public void Garbaggia()
        {
            Debug.Log("_______________");
            // Unused assets are released first, then a full garbage collection runs.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
}
