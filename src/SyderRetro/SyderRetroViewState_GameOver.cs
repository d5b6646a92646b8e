/*
 * Shows a black full-screen panel with a localized Game Over label that fades in over 1 s, holds,
 * then fades out. Update moves on to score sending on confirm or back input after 1 s, or on its
 * own after 3 s. Destroy starts the shared fade-in and removes every GUI component named under
 * GameOver.
 */
using UnityEngine;

using telvaTro.Accessibiliy;

namespace SyderRetro
{
	/// <summary>
	/// Game over view state.
	/// </summary>
	public class SyderRetroViewState_GameOver : SyderRetroViewState
	{
		protected TalriNoPanel blackScreen;
		protected TalriNoLabel textLabel;
		/// <summary>
		/// The elapsed time.
		/// </summary>
		protected float time;
		
		 /// <summary>
		 /// The name of the GUI.
		 /// </summary>
		protected string _guiName="GameOver";
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_GameOver"/> class.
		/// </summary>
		/// <param name="parentGameView">Parent game view.</param>
		public SyderRetroViewState_GameOver(SyderRetroView parentGameView) : base(parentGameView)
		{
		
		}
		
		/// <summary>
		/// Initialize the state.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			ResourcesManager.Self.DestroyViewLevelPrefab();
		    
		    // Oversized by 4 px at each side and 20 px at the top so the screen edges stay
		    // covered. zorder 1000 keeps it above the other GUI, and the label sits one layer
		    // higher.
		    blackScreen = TalriNoPanel.create(_guiName+".blackScreen",-4,-20,Screen.width+8, Screen.height+20);
            blackScreen.setSkin("IntroFadeIn");
            blackScreen.setColor(new Color(0,0,0,1));
            blackScreen.zorder = 1000;
            
		    textLabel = TalriNoLabel.create(_guiName+".label",Localization.Self.Get("Game Over"),0,0, null, TalriNoComponent.Align.Middle,TalriNoComponent.Align.Middle);
		    textLabel.setSkin("karnivore64Middle");
		    textLabel.setColor(new Color(1,1,1,0));
		    textLabel.setFontSize(48);
		    textLabel.zorder = 1001;
		    
		    Easing.easeFloat(0, 1, 1.0f, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {
        		if(textLabel != null) textLabel.setColor(new Color(1,1,1, val));	
        	}).setOnEasingComplete(delegate() {
		    			
		    	// The value runs from 0 to 2 over 2 s, and only the part above 1 lowers the alpha.
		    	// The first half holds the text and the second half fades it: a value of 1.5 gives
		    	// alpha 0.5.
		    	Easing.easeFloat(0,2,2.0f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {
		    		if(val>1 && textLabel != null) textLabel.setColor(new Color(1,1,1, 1-(val-1)));	
		        });
        		
		    });
		    
		    TalriNo.instance().destroyGui("LevelOutroTransition");
		}
		
		/// <summary>
		/// Update the state.
		/// </summary>
		public override void Update()
		{
			base.Update();
			
			time += Time.deltaTime;
			
		
			
			if(time > 1)
			{
				// Input is read only once time passes 1. Past 3 seconds, the state moves on
				// without any input.
				if(AccessibilityManager.currentKeyb.OnOk() || Input.GetKeyDown(KeyCode.Escape) ||  Input.GetButtonDown("Back") || time>3)
					logic.Change(new SyderRetroLogicState_SendScore(SyderRetroGame.current.logic));
			}
		}
		
		/// <summary>
		/// Destroy the state.
		/// </summary>
		public override void Destroy ()
		{
			SyderRetroViewState.GenericFadeIn();
			
			base.Destroy ();
			
			TalriNo.instance().destroyGui(_guiName);
		}
		

	}
}
