using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Level intro view state.
	/// </summary>
	public class SyderRetroViewState_LevelIntro : SyderRetroViewState
	{
		
		
		
        /// <summary>
		/// The _title name label.
		/// </summary>
		protected TextMesh _titleTextMesh;
		
		/// <summary>
		/// The _intro view.
		/// </summary>
		protected IntroView _introView;
		
		/// <summary>
		/// The frame.
		/// </summary>
		private int frame=0;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_LevelIntro"/> class.
		/// </summary>
		/// <param name="parentGameView">Parent game view.</param>
		public SyderRetroViewState_LevelIntro(SyderRetroView parentGameView) : base(parentGameView)
		{
		
		}

		/// <summary>
		/// Initialize the state.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			
			string introTitle = SyderRetroDef.Self.GetLevelDef(SyderRetroLogicState_Game.LEVELNAME).Title;
            introTitle = Localization.Self.Get(introTitle);
			// Expects a scene object named "LevelNameText" that has a TextMesh.
			GameObject o = GameObject.Find("LevelNameText");
            _titleTextMesh = o.GetComponent<TextMesh>();
            _titleTextMesh.text = introTitle;

            QuadFaderScript _quadFaderScript = QuadFaderScript.CreateFadeIn();
			_quadFaderScript.color = Color.white;
			_quadFaderScript.maxAlpha = .5f;
			
			string introFileName = SyderRetroDef.Self.GetLevelDef(SyderRetroLogicState_Game.LEVELNAME).IntroFileName;
			_introView = IntroView.CreateFromFile(introFileName);
			_introView.OnEnd+= hIntroEnd;
		}
		
		/// <summary>
		///  Update the state.
		/// </summary>
		public override void Update()
		{
			base.Update();
			_introView.Update();
			frame++;
			// On the second frame the transition GUIs from the previous screens are removed, so
			// they stay visible until the intro has drawn once.
			if(frame==2){
				TalriNo.instance().destroyGui("ShipSelectionTransition");
				TalriNo.instance().destroyGui("LevelOutroTransition");
				
			}
		}
		
		/// <summary>
		/// Destroy the state.
		/// </summary>
		public override void Destroy()
		{
			_introView.DestroyAll();
			base.Destroy();
		}
		
		/// <summary>
		/// Runs when the intro ends: the game starts.
		/// </summary>
        public void hIntroEnd()
        {
            GUIGameFadeInScript.Get();
            Playtomic.Log.Play();
            // The game logic starts only once the intro has finished playing.
            logic.Change(typeof(SyderRetroLogicState_Game));
        }
        

	}
}
