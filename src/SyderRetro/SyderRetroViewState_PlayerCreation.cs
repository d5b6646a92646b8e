/*
 * Waits until _viewTime passes 0.5, then moves on to ship selection on Return, any touch or a left
 * click.
 */
using UnityEngine;

namespace SyderRetro {
public class SyderRetroViewState_PlayerCreation : SyderRetroViewState
{				
	public SyderRetroViewState_PlayerCreation(SyderRetroView parentGameView):base(parentGameView)
	{
		
	}
	
	public override void Initialize()
	{
		
		// Call parent Initializator
		base.Initialize();
	}
	
	
	public override void Update ()
	{
		base.Update ();
		if(_viewTime > 0.5f) {
			if((Input.GetKeyDown(KeyCode.Return) || Input.touchCount>0 || Input.GetMouseButtonDown(0))) {
				((SyderRetroLogicState_PlayerCreation)logic).GoToShipSelection();
			}
		}
	}
}

}
