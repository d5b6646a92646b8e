/*
 * Runs the end-of-campaign screen. Initialize removes the level prefab, starts the closing music
 * and fades the outro plane out of black over 6 seconds, which then starts the credit cycle; a
 * separate 85-second timer later calls GoToNextState. The credit cycle is a chain of four eases,
 * each scheduling the next from its completion callback: easeCredit fades a line in, waitCredits
 * holds it, fadeoutCredits fades it out, and wait2Credits pauses before easeCredit runs again. The
 * credit eases are in the EndScreen easing group and the screen's GUI names start with EndScreen,
 * so Destroy tears both down by that name. GoToNextState fades back to black and changes the logic
 * to score sending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// End game view state.
	/// </summary>
	public class SyderRetroViewState_EndGame : SyderRetroViewState
	{
		/// <summary>
		/// Seconds since the state started, summed each frame in Update.
		/// </summary>
		protected float _time=0.0f;
		protected int ypos;
		protected TalriNoPanel pnBase;
		private TalriNoPanel pnBg;
		        private int pnWidth;
		/// <summary>
		/// Lines from CreditLines. creditpos is the index of the next line to show and only grows,
		/// by one per cycle.
		/// </summary>
		private List<string> credits;
		private int creditpos = 0;
        private TalriNoLabel creditsLabel;
        
		/// <summary>
		/// The title spacing.
		/// </summary>
		protected int titleSpacing = 110;

        /// <summary>
        /// The section spacing.
        /// </summary>
        protected int sectionSpacing = 48;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_EndGame"/> class.
        /// </summary>
        /// <param name="parentGameView">Parent game view.</param>
        public SyderRetroViewState_EndGame(SyderRetroView parentGameView) : base(parentGameView)
        {
        
        }
        /// <summary>
        /// Fades the next credit in.
        /// </summary>
        public void easeCredit(){
        	// Ends the chain once every line has been shown. No further ease is scheduled, so the
        	// label keeps its last text at zero alpha.
        	if(creditpos>=credits.Count)
        		return;
        	creditsLabel.setText(credits[creditpos]);
        	creditpos++;
    		// Alpha eases from 0 to 1 over 0.8 s. A full cycle per line takes 0.8 + 2.5 + 0.8 +
    		// 1.5 = 5.6 s.
    		Easing.easeFloat(0,1,0.8f,EasingType.InOutQuintic,"EndScreen").setOnEasingProgressFloat(delegate(Easing es,float val) {
	        	creditsLabel.setColor(new Color(1,1,1,val));				
	        }).setOnEasingComplete(delegate() {
	        	waitCredits();
	        });
        
        }
        
        /// <summary>
        /// Holds the credit on screen.
        /// </summary>
        public void waitCredits(){
	    		// The eased value is unused, so this ease only acts as a 2.5-second timer while
	    		// the line stays fully visible.
	    		Easing.easeFloat(0,1,2.5f,EasingType.InOutQuintic,"EndScreen").setOnEasingComplete(delegate() {
	    			fadeoutCredits();
	    		});
        
        }
        /// <summary>
        /// Fades the credit out.
        /// </summary>
        public void fadeoutCredits(){
    		Easing.easeFloat(1,0,0.8f,EasingType.InOutQuintic,"EndScreen").setOnEasingProgressFloat(delegate(Easing es,float val) {
	        	creditsLabel.setColor(new Color(1,1,1,val));				
	        }).setOnEasingComplete(delegate() {
	        	wait2Credits();
	        });
        
        }
        /// <summary>
        /// Waits before the next credit.
        /// </summary>
         public void wait2Credits(){
	    		// A 1.5-second gap with the label invisible before the next line is shown.
	    		Easing.easeFloat(0,1,1.5f,EasingType.InOutQuintic,"EndScreen").setOnEasingComplete(delegate() {
	    			easeCredit();
	    		});
        
        }
        /// <summary>
        /// The credit lines, in the order they are shown; the credits screen shows them too.
        /// </summary>
        public static List<string> CreditLines()
        {
			List<string> credits = new List<string>();

            
			
				// The first cycle shows an empty label, which leaves about 5.6 s of blank screen
				// after the opening fade before the title line appears.
				credits.Add(string.Empty);
			credits.Add("syder arcade");
			
			credits.Add("design\nalan 'kite' brook");
			// A leading newline leaves the first row empty, so the name sits on the second row,
			// where names under a heading line fall.
			credits.Add("\nclara 'wisp' hollow");
			
			credits.Add("code\npeter 'quark' lane");
			credits.Add("\noscar 'node' fell");
			credits.Add("\nvictor 'gear' stone");
			
			credits.Add("3d artwork\nalan 'kite' brook");
			
			credits.Add("2d artwork\nsimon reed");
			
			
			credits.Add("music\npeter 'quark' lane");
			credits.Add("\nhenry 'pip' dale");
			credits.Add("\nivan moss");
			
			credits.Add("public relations\nclara 'wisp' hollow");

				// An empty line, giving one blank cycle before the closing line.
				credits.Add(string.Empty);
			credits.Add("see you space cowboy");
			return credits;
        }

        /// <summary>
        /// Initialize the state.
        /// </summary>
        public override void Initialize()
        {
        	base.Initialize();

			credits = CreditLines();

			ResourcesManager.Self.DestroyViewLevelPrefab();
			// Starts with empty text, which easeCredit fills in. It is placed 64 by 128 from the
			// top-right corner.
			creditsLabel =  TalriNoLabel.create("EndScreen.creditsLabel", string.Empty,64, 128, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Right);
            creditsLabel.setSkin("EndGameCredits");

            
            SyderRetroAudio.Self.PlayMusic("Outer space pilot");
        
        
            TalriNoPanel outro = TalriNo.instance().getComponent<TalriNoPanel>("planeOutro");
    		// Fades the black outro plane from opaque to clear over 6 s. Its completion starts the
    		// first credit, so credits begin at the 6-second mark.
    		Easing.easeFloat(1,0,6,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {

        	outro.setColor(new Color(0,0,0,val));
        	
        }).setOnEasingComplete(delegate() {
        	
        	easeCredit();
        });
    		// A pure timer: after 85 s the closing fade starts. It is not in the EndScreen group.
    		// With 15 lines at 5.6 s each from the 6-second mark, the last line begins fading in
    		// at about 84.4 s, just before this fires.
    		Easing.easeFloat(1,0,85,EasingType.InOutCubic).setOnEasingComplete(delegate() {
        	
        	GoToNextState();
        });
        
        int wdt = 32;
        int wdb = 32;

        int hbottom = 288;
        
        // The bottom panel sits 32 px in from each side, so on a 1920-wide screen it is 1856 by
        // 288.
        TalriNoPanel bottomTextPanel = TalriNoPanel.create("EndScreen.bottomPanel",wdt,wdb,Screen.width-(wdt*2), hbottom, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Left);
         	bottomTextPanel.setSkin("IntroBottomPanel");
        TalriNoLabel bottomTextLabel =  TalriNoLabel.create("EndScreen.bottomText", Localization.Self.Get("CampaingEnd_Dialogue"),wdt, 32, bottomTextPanel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
            bottomTextLabel.setSkin("IntroBottomPanelText");
            // Drawn one layer above its panel.
            bottomTextLabel.zorder =  bottomTextPanel.zorder+1;

            // rapporto tra risoluzione di target e risoluzione sviluppo arrotondato a decimale
            float fontscale =  Mathf.Round(Screen.width/1920.0f*10.0f)/10.0f;
            
             Debug.Log ("Ratio: "+ fontscale);
            
            // fontscale is the screen width over 1920, rounded to one decimal: a 1366-wide screen
            // gives 0.711, which becomes 0.7.
            bottomTextLabel.setFontScale((fontscale));
                        	
			// The dialogue panel stays for 30 s, then its alpha eases from 1 to 0 over 1 s.
			Easing.easeFloat(0,1,30.0f,EasingType.Linear).setOnEasingComplete(delegate() {
        	Easing.easeFloat(1,0,1f,EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val) {
	        	bottomTextPanel.setColor(new Color(1,1,1,val));
	        });
        });
            }
        
        /// <summary>
        /// Update the state.
        /// </summary>
        public override void Update()
        {

	        base.Update();	
	        
	        
	        _time+=Time.deltaTime;
	        
	        // For the first 6 seconds, the length of the opening fade, nothing past this point
	        // runs.
	        if(_time<6) return;
	    
	         if(telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk() || Input.GetKeyDown(KeyCode.Escape)  || Input.GetButtonDown("Back"))
	         {
	         	
	         }
	        
        }
        
        
		/// <summary>
		/// Runs when the intro ends.
		/// </summary>
        public void hIntroEnd()
        {
            
        }
        
		/// <summary>
		/// Fades to black, then goes on to sending the score.
		/// </summary>
    	protected void GoToNextState()
        {

            TalriNoPanel outro = TalriNo.instance().getComponent<TalriNoPanel>("planeOutro");
    		// Fades the outro plane back to opaque black over 6 s before the logic change, so the
    		// switch happens behind a black screen.
    		Easing.easeFloat(0,1,6,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {

        	outro.setColor(new Color(0,0,0,val));
        	
        }).setOnEasingComplete(delegate() {
        	
            logic.Change(new SyderRetroLogicState_SendScore(SyderRetroGame.current.logic));
        });
            
                    
        }
        
		/// <summary>
		/// Destroy the state.
		/// </summary>		
        public override void Destroy()
        {
        	
            TalriNo.instance().destroyGui("EndScreen");
            // Removes the easing group that every credit step is created in.
            EasingManager.removeEasingGroup("EndScreen");
            base.Destroy();
        }
        
        
        
        
    }
}
