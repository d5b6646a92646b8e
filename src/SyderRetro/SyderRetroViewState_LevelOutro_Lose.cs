/*
 * Ends a lost level. After at least 1 s on screen, OK, Escape or Back triggers Garbaggia and
 * GoToNextStep. GoToNextStep restarts play while the ship's LifeNumber attribute is above 1 and
 * otherwise moves to game over.
 */
using UnityEngine;
using telvaTro.GUI3D;


namespace SyderRetro
{
    public class SyderRetroViewState_LevelOutro_Lose : SyderRetroViewState_LevelOutro
    {    
        protected float minWaitCounter = 0;
        
        public SyderRetroViewState_LevelOutro_Lose(SyderRetroView parentGameView): base(parentGameView)
        {
        
        }
            
		public override void Initialize()
		{
			base.Initialize();
            
            GUIGameFadeInScript.IsLose = true;
        }
        
		public override void Update()
		{
			base.Update();

		}
        
        
		protected override void CheckNext()
		{
			// Accumulates the seconds spent in this view; input during the first second is
			// ignored.
			minWaitCounter += Time.deltaTime ;
			
			if(minWaitCounter < 1)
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
			AttributeLogic lifeNumber = SyderRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber") ;
			
			if(lifeNumber.floatValue > 1)
			{
				// The flag is on only for the duration of the state change.
				LevelLogic.StartNextLevelFromRestartState = true;
				logic.Change(new SyderRetroLogicState_Game(SyderRetroGame.current.logic));
				LevelLogic.StartNextLevelFromRestartState = false;
			}else
			{
				logic.Change(new SyderRetroLogicState_GameOver(logic.parentGamelogic));
			}
		}
    }
}
