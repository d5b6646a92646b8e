/*
 * Builds the main menu view. Setup reuses a "MainMenu(Clone)" container if one is in the scene,
 * otherwise the base creates one. Initialize then adds a version label, applies the stored volumes
 * and creates a six-button menu. The buttons switch the logic to campaign selection, options,
 * leaderboard or credits, cycle the camera setup, or ask to quit. The Quit button and the logic's
 * OnQuit event both go through CreateSureToQuitModal, which toggles a confirmation dialog and
 * pauses the game while it is open.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.GUI3D;
using telvaTro.Tools;

namespace SyderRetro {
public class SyderRetroViewState_MainMenu : SyderRetroViewState
{	
	
	
	
	/// <summary>
	/// Open quit confirmation dialog, or null when none is shown; CreateSureToQuitModal checks it
	/// to decide whether to open or close the dialog.
	/// </summary>
	protected ModalDialogueBox2NEWGUI 	_sureToQuitModal;
	
	protected ITalriNoDefaultMenu menu;
	
	public SyderRetroViewState_MainMenu(SyderRetroView parentGameView):base(parentGameView)
	{
	}				
	
	
	/// <summary>
	/// Garbaggia runs on every setup, but the base container is built only when no
	/// "MainMenu(Clone)" object exists yet, so a container left in the scene by a sibling menu
	/// state is reused.
	/// </summary>
	protected override void SetUpViewContainer() {
		SyderRetroGame.current.Garbaggia();
		
		GameObject gameObject = GameObject.Find("MainMenu(Clone)");
		if(gameObject ==null) {
			base.SetUpViewContainer();
		}
		
	}
	
	protected override void UnSetViewContainer() {
	}
	
	
	
	public override void Initialize()
	{
		// The version label's zorder is raised by 500 after creation, lifting it above GUI with
		// lower order.
		TalriNoLabel.create("GameInfo.Version", VersionInfo.version_string, 16,16, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Right).zorder+=500;
		
		ResourcesManager.Self.DestroyViewLevelPrefab();
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();

		// Call parent Initializator
		base.Initialize();
		
		// Audio Section		
	    SyderRetroAudio.Self.setMusicVolume(OptionsManager.musicVolume / 10.0f);
		// Stored volumes run from 0 to 10 and are scaled to 0.0..1.0 for the audio system, so a
		// stored 7 becomes 0.7 for both music and effects.
		SyderRetroAudio.Self.setSfxVolume(OptionsManager.sfxVolume / 10.0f);
		
		((SyderRetroLogicState_MainMenu)logic).OnQuit+=CreateSureToQuitModal;
		
		// Button order here is the on-screen order; the gfx label is built from the current camera
		// name and is rewritten in place by hGfxNEWGUI.
		menu = TalriNoDefaultMenu.Create(
			Localization.Self.Get("MainMenu"),
			new List<MenuButton>(
				new MenuButton[]{
					MenuButton.create(Localization.Self.Get("Menu_NewGame"),new TalriNoComponent.TalriNoEvent(this.hNewGameNEWGUI)),
					MenuButton.create(Localization.Self.Get("Menu_Options"),new TalriNoComponent.TalriNoEvent(this.hOptionsNEWGUI)),
					MenuButton.create("gfx: " + CameraManager.Self.selectedName,new TalriNoComponent.TalriNoEvent(this.hGfxNEWGUI)),
					MenuButton.create(Localization.Self.Get("Menu_Leaderboards"),new TalriNoComponent.TalriNoEvent(this.hLeaderBoard)),
					MenuButton.create(Localization.Self.Get("Menu_Credits"),new TalriNoComponent.TalriNoEvent(this.hCreditsNEWGUI)),
					MenuButton.create(Localization.Self.Get("Menu_Quit"),new TalriNoComponent.TalriNoEvent(this.hQuitNEWGUI))
				}
			)
		);
	}
	
	/// <summary>
	/// Counts Update calls so the two transition overlays are removed exactly once, on the second
	/// frame rather than during Initialize.
	/// </summary>
	int frame;
	public override void Update ()
	{
		base.Update ();
		frame++;
		if(frame == 2) {
			TalriNo.instance().destroyGui("ShipSelectionTransition");
			TalriNo.instance().destroyGui("LevelOutroTransition");
		}
	}
	
	
	public override void Destroy()
	{
		DestroyButtons();
		TalriNo.instance().destroyGui("GameInfo");		
		base.Destroy();
	}
	
	
	/// <summary>
	/// Creates a size-16 centred text button under the named placeholder, with zero local offset
	/// and unit scale. The placeholder must exist in the scene, because its transform is used
	/// without a check. The added collider keeps its x and y size and gets a depth of 4.
	/// </summary>
	protected GUI3DTextPrefab CreateButtonAt(string placeHolderGOName, string txt) {
		GameObject placeHolder = GameObject.Find(placeHolderGOName);
		
		GUI3DTextPrefab button = GUI3DCommonFactory.TextCenter(0,0,16,txt);
		button.GameObject.transform.parent = placeHolder.gameObject.transform;
		button.GameObject.transform.localPosition = Vector3.zero;
		button.GameObject.transform.localScale = Vector3.one;
		
		button.GameObject.AddComponent<SyderButtonScript>();	
		BoxCollider _collider = button.GameObject.AddComponent<BoxCollider>();
		_collider.size = new Vector3(_collider.size.x, _collider.size.y, 4.0f);
		
		
		return button;
	}
	
	
	protected void EnableButtons() {
	}
	
	/// <summary>
	/// Destroying the menu is all that happens here; DestroyButtons reuses this path.
	/// </summary>
	protected void DisableButtons() {
		menu.Destroy();
	}
	
	
	protected void DestroyButtons() {
		DisableButtons();
	}
	

	/* NEWGUI */
	public void hLeaderBoard(Vector3 coords , TalriNoComponent cmp)
	{
		// Opens the leaderboard for a fixed campaign level; the level folder and the LEVELNAME
		// static are set before the logic state changes.
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		SyderRetroDef.Self.SetLevelFolder("2-Campaign");
		
		SyderRetroViewState_LeaderBoard.LEVELNAME = "E1-everyonehastodie";
		
		logic.Change(new SyderRetroLogicState_LeaderBoard(SyderRetroGame.current.logic));				
	}



	public void hNewGameNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{		
		// The menu is torn down and accessibility cleared before the campaign selection state
		// takes over.
		DestroyButtons();
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		((SyderRetroLogicState_MainMenu)logic).Change(new SyderRetroLogicState_MainMenu_CampaignSelection(SyderRetroGame.current.logic));
	}


	public void hOptionsNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{
		DisableButtons();
		((SyderRetroLogicState_MainMenu)logic).Change(new SyderRetroLogicState_Options(SyderRetroGame.current.logic));
	}
	
	
	/// <summary>
	/// Advances to the next camera setup and relabels the clicked button with its name; cmp must be
	/// a TalriNoButton for the cast to succeed.
	/// </summary>
	public void hGfxNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{
		CameraManager.Self.ChooseNext();
		((TalriNoButton)cmp).labelScript.setText("gfx: " + CameraManager.Self.selectedName);
	}

	
	public void hCreditsNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{
		DisableButtons();
		((SyderRetroLogicState_MainMenu)logic).Change(new SyderRetroLogicState_Credits(SyderRetroGame.current.logic));
	}
	

	public void hQuitNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{		
		CreateSureToQuitModal();
	}



	/// <summary>
	/// Works as a toggle. With a dialog open it closes it, switches to a fresh main menu state and
	/// resumes the game. Otherwise it opens a new dialog, unless the game is already paused.
	/// </summary>
	protected void CreateSureToQuitModal() {
		
		
		if(_sureToQuitModal != null) {
			_sureToQuitModal.Destroy();
			logic.Change(new SyderRetroLogicState_MainMenu(SyderRetroGame.current.logic));
			_sureToQuitModal = null;
			SyderRetroGame.current.Resume();
			return;
		}
		
		
		if(SyderRetroGame.current.paused) return;
				
		
		SyderRetroAudio.Self.PlaySound("Menu_Back");
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		
		// Pause_Resume is reached only while the game is not paused, so it pauses the game for the
		// dialog's lifetime; each answer either resumes or quits.
		SyderRetroGame.current.Pause_Resume();		

		_sureToQuitModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_SureToQuit_msg"), Localization.Self.Get("Modal_SureToQuit_yes"), Localization.Self.Get("Modal_SureToQuit_no"));
		
		_sureToQuitModal.opt1Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalYes));
		_sureToQuitModal.opt2Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalNo));
	}
	
	/// <summary>
	/// Application.Quit ends the player build; in the editor it has no effect.
	/// </summary>
	public void hModalYes(Vector3 coords, TalriNoComponent cmp) {
		_sureToQuitModal.Destroy();
		Application.Quit();
	}
	
	/// <summary>
	/// Closes the dialog, resumes the game and switches to a new main menu state.
	/// </summary>
	public void hModalNo(Vector3 coords, TalriNoComponent cmp) {
		_sureToQuitModal.Destroy();
		SyderRetroGame.current.Resume();
		logic.Change(new SyderRetroLogicState_MainMenu(SyderRetroGame.current.logic));
	}
}

}
