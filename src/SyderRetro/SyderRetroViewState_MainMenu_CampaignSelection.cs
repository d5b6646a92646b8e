/*
 * Shows one button for each game mode listed in the config, followed by a Back button. Picking a
 * mode sets the level folder from the button's tag and asks the campaign selection logic to start
 * a new game. Back returns to the previous logic state.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.GUI3D;
using telvaTro.Tools;

namespace SyderRetro {
public class SyderRetroViewState_MainMenu_CampaignSelection : SyderRetroViewState
{
			
	protected ITalriNoDefaultMenu menu;
	
	protected List<GUI3DTextPrefab> 	_gameModesBT = new List<GUI3DTextPrefab>();
	
	public SyderRetroViewState_MainMenu_CampaignSelection(SyderRetroView parentGameView):base(parentGameView)
	{	
	}				
	
	
	
	/// <summary>
	/// Loads the "MainMenu" prefab as container only when none is in the scene; otherwise
	/// _viewContainer stays unset and the existing object is reused.
	/// </summary>
	protected override void SetUpViewContainer() {
		GameObject gameObject = GameObject.Find("MainMenu(Clone)");
		if(gameObject ==null) {
			_viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
		}
	}
		
			
	public override void Initialize()
	{
		ResourcesManager.Self.DestroyViewLevelPrefab();
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();

		// Call parent Initializator
		base.Initialize();
		
		
		List<MenuButton> buttons = new List<MenuButton>();
		// Each button carries its game-mode id as tag, and its label key is "GameMode_" plus that
		// id. With no modes configured, only Back is shown.
		foreach(string gmId in SyderRetroDef.Self.Config.GamesModes) {
			var button = MenuButton.create(Localization.Self.Get("GameMode_"+gmId), new TalriNoComponent.TalriNoEvent(this.hClickOnGameMode), gmId);
			buttons.Add(button);
		}
		
		buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"), new TalriNoComponent.TalriNoEvent(this.hBackNEWGUI)));
		
		menu = TalriNoDefaultMenu.Create(
			Localization.Self.Get("Title_Select_Campaign"),
			buttons
		);		
			
	}
	
	
	
	public override void Destroy()
	{
		menu.Destroy();
		base.Destroy();
	}
	
	/* NEWGUI */
	public void hBackNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{
		logic.Back();
	}
	
	public void hClickOnGameMode(Vector3 coords , TalriNoComponent cmp)
	{
		SyderRetroDef.Self.SetLevelFolder(cmp.tagString);
		((SyderRetroLogicState_MainMenu_CampaignSelection)logic).GoToNewGame();
	}
	
	/// <summary>
	/// Same second-frame cleanup as the main menu, here only for the ship selection transition.
	/// </summary>
	int frame;
	public override void Update ()
	{
		base.Update ();
		frame++;
		if(frame == 2) {
			TalriNo.instance().destroyGui("ShipSelectionTransition");
		}
	}
}

}
