using System;
using UnityEngine;

using telvaTro.Events;

namespace SyderRetro
{
	/// <summary>
	/// Game view state.
	/// </summary>
	public class SyderRetroViewState_Game : SyderRetroViewState
	{
		
		
        /// <summary>
        /// The game view scene.
        /// </summary>
        protected GameSceneView _gameViewScene;
        
		/// <summary>
		/// The game view camera.
		/// </summary>
        protected GameCameraView _gameViewCamera;

		/// <summary>
		/// The player view ship.
		/// </summary>
        protected PlayerViewShip _playerViewShip;
        
	

		/// <summary>
		/// The back to menu modal.
		/// </summary>
		protected ModalDialogueBox2NEWGUI _backToMenuModal;
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_Game"/> class.
        /// </summary>
        /// <param name="parentGameView">Parent game view.</param>
        public SyderRetroViewState_Game(SyderRetroView parentGameView) : base(parentGameView)
        {
        	
        }
        
        /// <summary>
        /// Initialize the state.
        /// </summary>
        public override void Initialize()
        {
        	base.Initialize();
			// Clears bullets left over from a previous run before the scene is rebuilt.
			BulletFactory.Self.ReleaseAllBulletsOfAllTypes();
			
			CameraManager.Self.Update();
			
			// The intro path script and the "LOADED" event both wait on this fade-in finishing.
			GUIGameFadeInScript.Get().OnEnd+= hFadeInEnd;
			
			InitializeDo();
			
			TalriNo.instance().destroyGui("LevelOutroTransition");
        }
        
		/// <summary>
		/// Builds the scene, the player's ship, its camera and the HUD.
		/// </summary>
        protected void InitializeDo(){
        		
			// Order matters: the camera is built from _playerViewShip, so the ship must exist
			// before CreateGameCamera runs.
			CreateGameScene();
			CreatePlayerShip();
			CreateGameCamera();			
						
			CreateHUD();
			
			Debug.Log("QUI");
			
			SyderRetroGame.current.Resume();
        }
        
		/// <summary>
		/// Runs when the loading fade-in ends: the level hears it is loaded.
		/// </summary>
        public void hFadeInEnd(){
			
			IEventManager eventObserver = ApplicationManager.Services.Get<IEventManager>();
			eventObserver.WriteEvent(LevelLogic.current, "LOADED");
			
			// On a lose fade-in the ship intro path is not spawned.
			if(!GUIGameFadeInScript.IsLose){
                // The spawned object lives on by itself in the scene.
                UnityEngine.Object go = Resources.Load("ShipIntroPathScript");
            	GameObject goscript = UnityEngine.Object.Instantiate(go) as GameObject;
           	        		
    	       	goscript.name = "ShipIntroPathScript";
			}
        
        }
        
        /// <summary>
        /// Update the frame.
        /// </summary>
        public override void Update()
        { 
            if (_gameViewScene != null)
            {
                _gameViewScene.Update();
            }
            if(_playerViewShip != null)
            {
                _playerViewShip.Update();
            }

            // The HUD is reached through the static InGameHUD.current, not through a field of this
            // state.
            if(InGameHUD.current != null)
            {
                InGameHUD.current.Update();
            }

            base.Update();
            
            
            // Escape toggles the dialog: pressing it again while the dialog is open closes it and
            // resumes the game.
            if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("BackInGame"))
            {
                CreateBackToMenuModal();
            }


        }
        
      	/// <summary>
      	/// Destroy the state.
      	/// </summary>
        public override void Destroy()
        {
 
            DestroyGameScene();
            DestroyPlayerShip();
            DestroyGameCamera();
            DestroyHUD();
            
            base.Destroy();
        }

		/// <summary>
		/// Creates the game scene.
		/// </summary>
        protected void CreateGameScene()
        {
            _gameViewScene = GameSceneView.Create();
            _gameViewScene.InitializeViewFromLevelLogic(((SyderRetroLogicState_Game)logic).level);
        }
        
		/// <summary>
		/// Creates the player ship.
		/// </summary>
        protected void CreatePlayerShip()
        {
            _playerViewShip = PlayerViewShip.CreateFromLogic(SyderRetroGame.current.logic.player.ship);
        }
        
		/// <summary>
		/// Creates the game camera.
		/// </summary>
        protected void CreateGameCamera()
        {
            _gameViewCamera = GameCameraView.Create(_playerViewShip);
        }
        
		/// <summary>
		/// Creates the hud.
		/// </summary>
		protected void CreateHUD()
        {
            InGameHUD hud = new InGameHUD();
            hud.Initialize();
        }
        
		/// <summary>
		/// Destroys the player ship.
		/// </summary>
        protected void DestroyPlayerShip()
        {
            if (_playerViewShip == null)
            {
                return;
            } 
            _playerViewShip.Destroy();
        }
        
		/// <summary>
		/// Destroys the game scene.
		/// </summary>
        protected void DestroyGameScene()
        {
            if (_gameViewScene == null)
            {
                return;
            } 
            _gameViewScene.Destroy();
        }
        
		/// <summary>
		/// Destroys the game camera.
		/// </summary>
        protected void DestroyGameCamera()
        {
            if (_gameViewCamera == null)
            {
                return;
            } 
            _gameViewCamera.Destroy();
        }
        
		/// <summary>
		/// Destroys the hud.
		/// </summary>
		protected void DestroyHUD()
        {
            if (InGameHUD.current == null)
            {
                return;
            }
            InGameHUD.current.Destroy();
        }
        
        
		/// <summary>
		/// Creates the back to menu modal.
		/// </summary>
		public void CreateBackToMenuModal()
        {
        	// A second call closes the open dialog and resumes play instead of opening another
        	// one.
        	if(_backToMenuModal!=null){ // toggle modal
        		_backToMenuModal.Destroy();
        		_backToMenuModal = null;
        		
        		SyderRetroGame.current.Resume();
        		
        		return;
        	}
        	
        
        	
        	// If the game is already paused by something else, no dialog is opened. Otherwise
        	// Pause_Resume below would unpause it.
        	if(SyderRetroGame.current.paused) return;
        	
        	SyderRetroAudio.Self.PlaySound("Menu_Back");
        	// Clears the keyboard navigation targets before the dialog's buttons are created.
        	telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
            SyderRetroGame.current.Pause_Resume();
            _backToMenuModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_FromGameToMenu_msg"), Localization.Self.Get("Modal_FromGameToMenu_yes"), Localization.Self.Get("Modal_FromGameToMenu_no"));
			_backToMenuModal.opt1Button.registerDelegate("onMouseUp",hModalYes);
            _backToMenuModal.opt2Button.registerDelegate("onMouseUp", hModalNo);

        }
        
		/// <summary>
		/// Leaves the mission for level selection.
		/// </summary>
		public void hModalYes(Vector3 coords, TalriNoComponent cmp){
            // Setting lives to zero before leaving ends this run.
            SyderRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber").floatValue = 0f;

            // The state change comes first; the dialog is then torn down and the game resumed, so
            // it is not left paused.
            logic.Change(new SyderRetroLogicState_LevelSelection(SyderRetroGame.current.logic));
			_backToMenuModal.Destroy();
        	_backToMenuModal = null;
        	SyderRetroGame.current.Resume();
        	
		}
        
		/// <summary>
		/// Closes the modal and plays on.
		/// </summary>
		public void hModalNo(Vector3 coords, TalriNoComponent cmp){
			_backToMenuModal.Destroy();
        	_backToMenuModal = null;
        	SyderRetroGame.current.Resume();
        	SetMousePointer();
		}
		
		/// <summary>
		/// Sets the mouse pointer.
		/// </summary>
	    	protected override void SetMousePointer()
	    	{
	    		
	    	}
        
		
    }
}
