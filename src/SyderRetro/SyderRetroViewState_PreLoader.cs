/*
 * Creates an empty named container and switches the logic straight to the main menu state.
 */
using UnityEngine;

namespace SyderRetro {
public class SyderRetroViewState_PreLoader : SyderRetroViewState
{			
		
	
	
	public SyderRetroViewState_PreLoader(SyderRetroView parentGameView):base(parentGameView)
	{
	}	
	
	protected override void SetUpViewContainer() {
		_viewContainer = new GameObject();
		_viewContainer.name="Prelaoder";
		logic.Change(new SyderRetroLogicState_MainMenu(this.logic.parentGamelogic));
	}
}

}
