using UnityEngine;
using System.Collections.Generic;

namespace SyderRetro {
/// <summary>
/// Ship selection view: a button per ship of the config's PlayerShips and Back. Choosing a ship makes it the
/// player's and shows its model and info with a Start button; Start covers the screen with the
/// "ShipSelectionTransition" (the next screens take it away) and starts the game.
/// </summary>
public class SyderRetroViewState_ShipSelection : SyderRetroViewState
{
	public const string GUI_GROUP = "shipGUI";
	
	protected ITalriNoDefaultMenu menu;
	protected ISyderInputManager _input;
	protected int _shownShip = -1;
	
	public SyderRetroViewState_ShipSelection(SyderRetroView parentGameView):base(parentGameView)
	{
	}
	
	protected SyderRetroLogicState_ShipSelection shipSelection
	{
		get
		{
			return (SyderRetroLogicState_ShipSelection)logic;
		}
	}
	
	public override void Initialize()
	{
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		base.Initialize();
		
		List<MenuButton> ships = new List<MenuButton>();
		foreach(string shipName in SyderRetroDef.Self.Config.PlayerShips)
		{
			GenericShipDef shipDef = SyderRetroDef.Self.GetShipDef(shipName);
			ships.Add(MenuButton.create(Localization.Self.Get(shipDef.Info.FullName), new TalriNoComponent.TalriNoEvent(this.hClickOnShip), shipName));
		}
		ships.Add(MenuButton.create(Localization.Self.Get("Menu_Back"), new TalriNoComponent.TalriNoEvent(this.hBackNEWGUI)));
		menu = TalriNoDefaultMenu.Create(Localization.Self.Get("Title_Select_Ship"), ships);
		
		// On a touch screen a swipe shows the next or previous ship and a tap chooses the one shown.
		_input = ApplicationManager.Services.Get<ISyderInputManager>();
		if(_input != null)
		{
			_input.OnSwipe += hSwipe;
			_input.OnTap += hTap;
		}
	}
	
	protected void hSwipe(float direction)
	{
		string[] ships = SyderRetroDef.Self.Config.PlayerShips;
		_shownShip = (_shownShip + (direction > 0 ? 1 : ships.Length - 1)) % ships.Length;
		ShowShip(ships[_shownShip]);
	}
	
	protected void hTap()
	{
		if(_shownShip >= 0)
		{
			hClickOnStart(Vector3.zero, null);
		}
	}
	
	public override void Update()
	{
		base.Update();
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Back"))
		{
			shipSelection.BackToLevelSelection();
		}
	}
	
	public override void Destroy()
	{
		if(_input != null)
		{
			_input.OnSwipe -= hSwipe;
			_input.OnTap -= hTap;
		}
		menu.Destroy();
		TalriNo.instance().destroyGui(GUI_GROUP);
		base.Destroy();
	}
	
	public void hBackNEWGUI(Vector3 coords, TalriNoComponent cmp)
	{
		shipSelection.BackToLevelSelection();
	}
	
	/// <summary>
	/// The chosen ship becomes the player's; its model and info are shown with Start.
	/// </summary>
	public void hClickOnShip(Vector3 coords, TalriNoComponent cmp)
	{
		ShowShip(cmp.tagString);
	}
	
	protected void ShowShip(string shipName)
	{
		shipSelection.ChangePlayerShip(shipName);
		GenericShipDef shipDef = SyderRetroDef.Self.GetShipDef(shipName);
		
		TalriNo.instance().destroyGui(GUI_GROUP);
		// The right half of the screen, 528 high and 120 down where the screen allows (514 across at 1024x768),
		// else as high as the screen; the info stands right above Start.
		int panelX = Screen.width / 2 + 2;
		int panelY = Mathf.Clamp((Screen.height - 528) / 2, 0, 120);
		int width = Screen.width - panelX - 50;
		int height = Screen.height - 2 * panelY;
		TalriNoPanel panel = TalriNoPanel.create(GUI_GROUP + ".shipPanel", panelX, panelY, width, height);
		panel.setSkin("PanelDark");
		panel.gatherClicks = false;
		
		GameObject model = ResourcesManager.Self.LoadViewPlayerShipPreafabForShipSelector(shipDef.PrefabName);
		if(model != null)
		{
			TalriNo3DModel.create(GUI_GROUP + ".shipModel", model, 0, 120, 40, panel);
		}
		
		PlayerShipDefInfo info = shipDef.Info;
		string[] lines = {
			Localization.Self.Get(info.FullName),
			Localization.Self.Get("Ship_Speed") + ": " + Localization.Self.Get(info.Speed),
			Localization.Self.Get("Ship_Armor") + ": " + Localization.Self.Get(info.Armor),
			Localization.Self.Get("Ship_Weapon") + ": " + Localization.Self.Get(info.Weapon),
			Localization.Self.Get("Ship_Special") + ": " + Localization.Self.Get(info.Special)
		};
		for(int i = 0; i < lines.Length; i++)
		{
			TalriNoLabel.create(GUI_GROUP + ".info" + i, lines[i], 32, height - 288 + i * 36, panel).setSkin(i == 0 ? "karnivore28" : "geo24");
		}
		
		TalriNoButton start = TalriNoButton.create(GUI_GROUP + ".startButton", Localization.Self.Get("Start"), 32, 32, width - 64, 48, panel, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Left);
		start.setSkin("ButtonDark");
		start.registerDelegate("onMouseUp", new TalriNoComponent.TalriNoEvent(this.hClickOnStart));
		start.gameObject.AddComponent<SyderButtonNEWGUIScript>().firstSelected = true;
	}
	
	public void hClickOnStart(Vector3 coords, TalriNoComponent cmp)
	{
		TalriNoPanel transition = TalriNoPanel.create("ShipSelectionTransition.cover", 0, 0, Screen.width, Screen.height);
		transition.setColor(Color.black);
		transition.gatherClicks = false;
		transition.zorder += 2000;
		shipSelection.StartGame();
	}
}

}
