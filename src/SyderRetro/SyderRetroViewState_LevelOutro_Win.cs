/*
 * Ends a won level. After at least 2 s, OK, Escape or Back triggers Garbaggia and GoToNextStep.
 * GoToNextStep jumps to a pending named state if one is set and clears it so it applies once;
 * otherwise it loads NEXTLEVELNAME with its intro.
 */
using UnityEngine;


namespace SyderRetro
{
    public class SyderRetroViewState_LevelOutro_Win : SyderRetroViewState_LevelOutro
    {    
        protected float minWaitCounter = 0;
        
        public SyderRetroViewState_LevelOutro_Win(SyderRetroView parentGameView): base(parentGameView)
        {
        
        }
            
		public override void Initialize()
		{
			base.Initialize();
            GUIGameFadeInScript.IsLose = false;
        }
        
		public override void Update()
		{
			base.Update();
            
		}
        
        
		protected override void CheckNext()
		{
			minWaitCounter += Time.deltaTime ;
			
			if(minWaitCounter < 2)
				return ;
			
			if(telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk() || 
				Input.GetKeyDown(KeyCode.Escape) || 
				Input.GetButtonDown("Back")) 
			{
				SyderRetroGame.current.Garbaggia();
				
				GoToNextStep();
			}
		}
		
		public override void GoToNextStep()
		{
			if(!string.IsNullOrEmpty(SyderRetroLogicState_LevelOutro_Win.NEXTSTATENAME))
			{
				SyderRetroGame.current.logic.WinToStateImmediate(SyderRetroLogicState_LevelOutro_Win.NEXTSTATENAME);
				SyderRetroLogicState_LevelOutro_Win.NEXTSTATENAME = string.Empty;
			}else
			{
				SyderRetroGame.current.logic.ChangeLevelWithIntro(SyderRetroLogicState_LevelOutro_Win.NEXTLEVELNAME);	
			}
		}
    }
}
