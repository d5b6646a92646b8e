/*
 * Builds the shared end-of-level results screen that the win and lose outros extend. Initialize
 * registers the view as current and copies the level and global points from the outro logic state.
 * It shows a snapshot of the last camera frame when one exists and slides in a black banner with
 * the win or lose title, a red level-score bar and a blue total bar. Finally it starts
 * ScoreAnimation with the player's badge icons. BadgeIcon and ScoreAnimation read and change the
 * public bars and totals through current, which is set only from Initialize until Destroy. Update
 * calls CheckNext every frame, and subclasses use it to wait for input before calling
 * GoToNextStep.
 */
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Processes;
using telvaTro.GUI3D;

namespace SyderRetro
{
    public class SyderRetroViewState_LevelOutro : SyderRetroViewState
    {
        /// <summary>
        /// Points to the live outro from Initialize until Destroy.
        /// </summary>
        public static SyderRetroViewState_LevelOutro current ;
            
		protected SyderRetroLogicState_LevelOutro _logicLevelOutro ;
        
        protected GUI3DScale9 _backGround;
        
        public TalriNoPanel blackScreen;
        public TalriNoLabel missionStatusLabel;
        
        public TalriNoImage redBar;
        public TalriNoImage redBarL;
        public TalriNoImage redBarR;
        public TalriNoLabel redBarMulLabel;
        public TalriNoLabel redBarScore;
        
        public TalriNoImage blueBar;
        public TalriNoLabel blueBarScore;
        
        /// <summary>
        /// Blue-bar total; ScoreAnimation reads it only as the start of the final count-up.
        /// </summary>
        public float currentGlobalPoint;
        /// <summary>
        /// Red-bar level score; each level-bonus badge adds to it.
        /// </summary>
        public float currentLevelPoint;
        /// <summary>
        /// Running multiplier, starting at 1 to match the initial "X1.0" label; each multiplier
        /// badge adds its value minus 1.
        /// </summary>
        public float mulValue = 1;
        
        /// <summary>
        /// Name prefix for this screen's widgets; Destroy removes the GUI by this name.
        /// </summary>
        protected string _guiName = "Outro" ;
        
        public SyderRetroViewState_LevelOutro(SyderRetroView parentGameView): base(parentGameView)
        {
        
        }
            
		public override void Initialize()
		{
			base.Initialize();

            // Set before any widget exists, so callbacks must not fire before the bars below are
            // created.
            current = this;
            GUI3DGadget.InitGUILayerIfNotExists();
            
			// The logic state must be a SyderRetroLogicState_LevelOutro, or the cast throws.
			_logicLevelOutro = (SyderRetroLogicState_LevelOutro)logic ;


            currentLevelPoint = _logicLevelOutro.lastLevelPoints;
            currentGlobalPoint = _logicLevelOutro.lastGlobalPoints;
            


            // Copies the camera's render texture into a readable Texture2D: ReadPixels reads from
            // the active render texture and Apply uploads the result.
            if (CameraManager.screenShotTexture != null)
            {
                RenderTexture.active = CameraManager.screenShotTexture;
                Texture2D tex = new Texture2D(CameraManager.screenShotTexture.width, CameraManager.screenShotTexture.height);
                tex.ReadPixels(new Rect(0, 0, CameraManager.screenShotTexture.width, CameraManager.screenShotTexture.height), 0, 0);
                tex.Apply();
                
                _backGround = GUI3DGadget.CreateScale9("Box_Background", tex,
                    new Rect(10, 10, 44, 44), 0.1f, new Vector3(0, 0, 0), Vector3.zero, Vector3.one, null);
                                
                // The snapshot covers a third of the screen in each dimension.
                _backGround.Set2DRect(new Rect(0, 0, Screen.width/3f, Screen.height/3f));
                _backGround.Scale = _backGround.Scale;
                _backGround.GameObject.renderer.material .shader = Shader.Find("Self-Illumin/Diffuse2Side");
                // Lowering the render queue by 10 makes the snapshot draw before objects left in
                // its original queue.
                _backGround.GameObject.renderer.material.renderQueue -= 10;
                
                // Starts black; the shared fade below brings it to full color.
                _backGround.GameObject.renderer.material.color = Color.black;
                
                
            }
            
            string statusString = Localization.Self.Get("[Mission_Win]");
            // The lose subclass inherits this whole setup and differs here only in the title text.
            if ( this is SyderRetroViewState_LevelOutro_Lose)
            {
                statusString = Localization.Self.Get("[Mission_Lose]");
            }
            
            //SPLASH 
            float open = (Screen.width-32);
            
            // Starts at x Screen.width - 32, almost off screen to the right, and eases to 0 below.
            blackScreen = TalriNoPanel.create(this._guiName + ".OutrosplashBlackScreen",
                (int)open, -80,
                Screen.width + 64, 256,
                null,
                TalriNoComponent.Align.Middle,
                TalriNoComponent.Align.Left);
            blackScreen.setSkin("IntroFadeIn");
            blackScreen.setColor(new Color(0, 0, 0, 0));
            
            missionStatusLabel = TalriNoLabel.create(this._guiName + ".OutrosplashTextO",
                statusString, 30, -64,
                blackScreen,
                TalriNoComponent.Align.Middle , 
                TalriNoComponent.Align.Middle );
            
            missionStatusLabel.setSkin("OutroTitle");
            missionStatusLabel.setColor(new Color(1, 1, 1, 0));
            
            float widt = (Screen.width);
            widt = widt * 2;
            
            const int barHeight = 128 ;
            
            // Starts two screen widths to the right and eases to 0 below.
            redBar = TalriNoImage.create(_guiName + ".OutroBarRed",
                ResourcesManager.Self.LoadGUITexture("score_bar_top"), (int)widt, 122,
                2048, barHeight,
                null,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle
                );
            
            // Copies of the same texture placed one texture width (2048 px) to each side as
            // children, so they move with the red bar.
            redBarL = TalriNoImage.create(_guiName + ".OutrBarRedL",
                ResourcesManager.Self.LoadGUITexture("score_bar_top"), 2048, 0,
                    2048,barHeight,
                    redBar );

            redBarR = TalriNoImage.create(_guiName + ".OutrBarRedR",
                ResourcesManager.Self.LoadGUITexture("score_bar_top"),- 2048, 0,
                    2048, barHeight,
                    redBar );
            
            // All three red-bar pieces start fully transparent.
            redBar.setColor(new Color(1, 1, 1, 0));
            redBarR.setColor(new Color(1, 1, 1, 0));
            redBarL.setColor(new Color(1, 1, 1, 0));
            
            TalriNoLabel redLabel = TalriNoLabel.create(_guiName + ".OutroBarRedKeyLabel",
                Localization.Self.Get("Level"), 
                810,- 2, redBar ,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            
            redLabel.setSkin("karnivore32");
            
           
            
            // BadgeIcon rewrites this label as the multiplier changes.
            redBarMulLabel = TalriNoLabel.create(_guiName + ".OutroBarRedMulLabel",
                "X1.0",  
                1040, -2 ,redBar ,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            
            redBarMulLabel.setSkin("karnivore32");
            redBarMulLabel.fontSize = 26;
            
            // Placeholder text; SetScoreText replaces it at the end of Initialize.
            redBarScore = TalriNoLabel.create(_guiName + ".OutroBarRedScore",
                Localization.Self.Get("0000000"),
                1196, -2, redBar,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            
            redBarScore.setSkin("karnivore32");
            
            float close = -Screen.width;
            close = close * 2;
            
            // Mirrors the red bar: starts two screen widths to the left and eases to -8.
            blueBar = TalriNoImage.create(_guiName + ".OutroBarBlue",
                ResourcesManager.Self.LoadGUITexture("score_bar_bot"), (int)close + 4, 220,
                1024,barHeight,
                null,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle
                );
            
            
            blueBar.setColor(new Color(1, 1, 1, 0));
            
            TalriNoLabel blueGlobalLabel = TalriNoLabel.create(_guiName + ".OutroBarBlueLabel",
                Localization.Self.Get("Total"), 
                352,- 2, blueBar,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            blueGlobalLabel.setSkin("karnivore32");
            
            blueBarScore = TalriNoLabel.create(_guiName + ".OutroBarBlueScore",
                Localization.Self.Get("0000000"),
                624, -2,blueBar,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            
            blueBarScore.setSkin("karnivore32");

            
            Easing.easeFloat(open,0, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val)
                {
                    blackScreen.x = (int)val ;
                });
            
            Easing.easeFloat(widt ,0, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val)
                {
                    redBar.x = (int)val;
                });
            
            Easing.easeFloat(close,-8, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val)
                {
                 blueBar.x = (int)val;
                });
                
                // One 1 s easing drives every fade, so the snapshot, banner, title and bars stay
                // in step.
                Easing.easeFloat(0,1, 1, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val)
                {
                    
                    // The screenshot, where there is one, goes from black to full color as the banner
                    // and bars reach 0.7 alpha.
                    if (this._backGround != null)
                        this._backGround.GameObject.renderer.material .color = new Color(val, val , val , val);
                    this.blackScreen.setColor(new Color(0, 0, 0 ,val));
            
                    this.missionStatusLabel.setColor(new Color(1, 1, 1, val * 0.7f));
            
                    Color redbarColor = new Color(1, 1, 1, val * 0.7f);
                    this.redBar.setColor(redbarColor);
            
                    this.redBarR.setColor(redbarColor);
                    this.redBarL.setColor(redbarColor);
            
                    this.blueBar.setColor(new Color(1, 1, 1, val * 0.7f));
                });
            
            
            SetScoreText(redBarScore, currentLevelPoint);
            SetScoreText(blueBarScore, currentGlobalPoint);
            
            // ScoreAnimation is created only after current and every bar exist, since its
            // callbacks use them.
            List<BadgeIcon> icons = SyderRetroStats.Self.GetBadgeIcons();
            
            new ScoreAnimation(icons);
            
            
            SyderRetroViewState.GenericFadeIn();
		}
        
		public override void Update()
		{
			base.Update();
            
            CheckNext();
		}
        
        /// <summary>
        /// Pads to eight digits and rounds: 1234.6 becomes "00001235".
        /// </summary>
        public void SetScoreText(TalriNoLabel label ,float score)
        {
            label.setText(string.Format("{0:00000000}", score));
        }
        
		public override void Destroy()
		{
            if (_backGround != null)
                _backGround.Destroy();
            TalriNo.instance().destroyGui(this._guiName);
        
            // Removes every running easing so no pending badge or score callback touches the
            // removed widgets or the cleared current.
            EasingManager.removeAllEasings();
            
			base.Destroy();

            current = null;
            
            // After teardown, a black full-screen panel at z-order 1000 covers the screen.
            TalriNoPanel planeOutro = TalriNoPanel.create("LevelOutroTransition" + ".planeOutro",
                                               - 4, -20, Screen.width + 8, Screen.height + 20);
				
            planeOutro.setSkin("IntroFadeIn");
            planeOutro.setColor(Color.black);
            planeOutro.zorder = 1000;
            planeOutro.Update();
            
		}
        /// <summary>
        /// The base version does nothing; the win and lose outros poll for input here.
        /// </summary>
        protected virtual void CheckNext(){}
        
        public virtual void GoToNextStep(){}
    }
}
