/*
 * Lets the player change difficulty and volumes, plus screen resolution and quality on non-web
 * platforms. initResolutions copies the current settings from OptionsManager into local fields.
 * Each option button has left and right handlers that step a field with wrap-around and rewrite
 * the button label. Difficulty and volume changes take effect at once, quality only when saved.
 * Back and Escape both go through back(), which opens a confirmation dialog if the resolution
 * index changed, and otherwise saves every setting and returns to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.GUI3D;
using telvaTro.Tools;

namespace SyderRetro {
public class SyderRetroViewState_Options : SyderRetroViewState
{	
	private int startingQuality = -1;
	/// <summary>
	/// Resolution index when the screen opened, -1 until initResolutions runs; back() compares it
	/// with selectedResolution to decide whether confirmation is needed.
	/// </summary>
	private int startingRes = -1;
	
	private ITalriNoDefaultMenu menu;
	
	/// <summary>
	/// Resolutions offered by OptionsManager; selectedResolution indexes this list, which may be
	/// empty.
	/// </summary>
	private List< Resolution > availableResolutions;
	private int selectedResolution;
	
	private int selectedQuality;
	private List<string> availableQuality;
	
	// audio optoions
	private int musicVolume;
	private int sfxVolume;
	
	/// <summary>
	/// Labels indexed by volume level 0..10, filled by getVolumesArray.
	/// </summary>
	private string[] volumeLabels;
	
	/// <summary>
	/// Returns 11 labels so any volume from 0 to 10 is a valid index: index 0 reads "mute" and the
	/// others their number, e.g. labels[3] is "3".
	/// </summary>
	public 	string[] getVolumesArray() {
		string[] labels = new string[11];
		labels[0]="mute";
		for(int i=1;i<=10; i++) {
			labels[i]=""+i;
		}
		
		return labels;
	}
	
	
	/// <summary>
	/// Must run before the menu is built, because the button labels index volumeLabels with the
	/// loaded volumes. The selected and starting resolution both begin at the stored index, so
	/// back() sees no change until the player cycles.
	/// </summary>
	public void initResolutions() {
		availableResolutions = OptionsManager.getAvailableResolutions();
		
		selectedResolution = startingRes = OptionsManager.startingRes;
		
				
		
		availableQuality = OptionsManager.getAvailableQualities();
		
		selectedQuality = OptionsManager.startingQuality;
		
		musicVolume = OptionsManager.musicVolume;
		sfxVolume = OptionsManager.sfxVolume;
		
		volumeLabels = getVolumesArray();
	}
	
		
	protected ModalDialogueBox2NEWGUI _applyModal;
	
	public SyderRetroViewState_Options(SyderRetroView parentGameView):base(parentGameView)
	{
	}
	
	
	
	protected override void SetUpViewContainer() {
		GameObject gameObject = GameObject.Find("MainMenu(Clone)");
		if(gameObject ==null) {
			_viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
		}
	}
	
	public override void Initialize()
	{
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		base.Initialize();
		initResolutions();
		
		
		// The first labels show the live screen size and quality level name, not entries from the
		// lists the handlers cycle through.
		string resolutionName = Screen.width +"x" + Screen.height;
		string qualityName = QualitySettings.names[QualitySettings.GetQualityLevel()];		
				
		List<MenuButton> buttons;
		// The web branch shows only difficulty, the two volumes and Back.
		if(Platforms.platform == Platform.WEB) {
			buttons = new List<MenuButton>();	
			
			// Each option button gets three handlers: right is passed first and third, left
			// second.
			buttons.Add(MenuButton.create("difficulty: " + this.actualDifficultyName,
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackRight),
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackLeft),
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackRight)));
			buttons.Add(MenuButton.create("music volume: " + volumeLabels[musicVolume],
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackRight),
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackLeft),
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackRight)));
			buttons.Add(MenuButton.create("fx volume: " + volumeLabels[sfxVolume],
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackRight),
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackLeft),
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackRight)));
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"),new TalriNoComponent.TalriNoEvent(this.hBackNEWGUI)));

			menu = TalriNoDefaultMenu.Create(
				Localization.Self.Get("Options"),
				buttons
			);
				
		} else {
			buttons = new List<MenuButton>();	
			
			buttons.Add(MenuButton.create("difficulty: " + this.actualDifficultyName,
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackRight),
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackLeft),
				new TalriNoComponent.TalriNoEvent(this.hDifficultyCallbackRight)));
			buttons.Add(MenuButton.create("screen: " + resolutionName,
				new TalriNoComponent.TalriNoEvent(this.hResCallbackRight),
				new TalriNoComponent.TalriNoEvent(this.hResCallbackLeft),
				new TalriNoComponent.TalriNoEvent(this.hResCallbackRight)));
			buttons.Add(MenuButton.create("quality: " + qualityName,
				new TalriNoComponent.TalriNoEvent(this.hQualityCallbackRight),
				new TalriNoComponent.TalriNoEvent(this.hQualityCallbackLeft),
				new TalriNoComponent.TalriNoEvent(this.hQualityCallbackRight)));	
			buttons.Add(MenuButton.create("music volume: " + volumeLabels[musicVolume],
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackRight),
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackLeft),
				new TalriNoComponent.TalriNoEvent(this.hMusicCallBackRight)));
			buttons.Add(MenuButton.create("fx volume: " + volumeLabels[sfxVolume],
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackRight),
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackLeft),
				new TalriNoComponent.TalriNoEvent(this.hSfxCallBackRight)));
			buttons.Add(MenuButton.create(Localization.Self.Get("Menu_Back"),new TalriNoComponent.TalriNoEvent(this.hBackNEWGUI)));

			menu = TalriNoDefaultMenu.Create(
				Localization.Self.Get("Options"),
				buttons
			);
		}
	}
	
	
	public override void Destroy()
	{	    
		menu.Destroy();
	}
	
	/// <summary>
	/// Escape or the "Back" input button takes the same path as the Back button.
	/// </summary>
	public override void Update ()
	{
		base.Update ();
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Back")) {
		    back();
		}
	}
	
	
	
	/// <summary>
	/// A changed resolution index opens the apply dialog instead of saving; an unchanged one saves
	/// and returns at once. Cycling all the way round to the starting index counts as unchanged.
	/// </summary>
	public void back() {
		if(startingRes!=selectedResolution) {
			CreateApplyModal();
			return;
		}
		else {
			selectedResolution = startingRes;
		}
		saveAndClose();				
	}
	
	/// <summary>
	/// Applies the quality level, then saves resolution, quality and both volumes before switching
	/// to the main menu. An index of -1 becomes 0, and with no resolutions listed the current
	/// screen resolution is saved instead.
	/// </summary>
	public void saveAndClose() {
		OptionsManager.setQualityLevel(this.selectedQuality);
				
		if(selectedResolution==-1) selectedResolution=0;			
			
		if(availableResolutions.Count < 1) {
			OptionsManager.saveOptions(Screen.currentResolution, this.selectedQuality, musicVolume, sfxVolume);
		} else {
			OptionsManager.saveOptions(availableResolutions[selectedResolution], this.selectedQuality, musicVolume, sfxVolume);
		}
		logic.Change(new SyderRetroLogicState_MainMenu(SyderRetroGame.current.logic));

	}
	
	/* NEWGUI */
	
	public void hDifficultyCallbackRight(Vector3 coords , TalriNoComponent cmp)
	{	
		// Steps difficulty with wrap-around over the configured levels: with 3 levels, 2 goes to
		// 0. The label takes the new name from actualDifficultyName.
		OptionsManager.difficulty++;
		if(OptionsManager.difficulty >= SyderRetroDef.Self.Config.DifficultyLevelsDefs.Length) {
			OptionsManager.difficulty = 0;
		}
		
		((TalriNoButton)cmp).labelScript.setText("difficulty: " + this.actualDifficultyName);
	}
	
	public void hDifficultyCallbackLeft(Vector3 coords , TalriNoComponent cmp)
	{	
		// Below zero wraps to the last level: with 3 levels, 0 goes to 2.
		OptionsManager.difficulty--;
		if(OptionsManager.difficulty < 0) {
			OptionsManager.difficulty =  SyderRetroDef.Self.Config.DifficultyLevelsDefs.Length-1;
		}
		
		((TalriNoButton)cmp).labelScript.setText("difficulty: " + this.actualDifficultyName);
	}
	
	/// <summary>
	/// Looks up the current difficulty's name; OptionsManager.difficulty must be a valid index into
	/// DifficultyLevelsDefs.
	/// </summary>
	public string actualDifficultyName {
		get {
			return SyderRetroDef.Self.Config.DifficultyLevelsDefs[OptionsManager.difficulty].Name;
		}
	}
	
	public void hBackNEWGUI(Vector3 coords , TalriNoComponent cmp)
	{
		back();
	}
	
	//audio
	public void hMusicCallBackRight(Vector3 coords , TalriNoComponent cmp)
	{						
		// Volume runs from 0 to 10 with wrap, so 10 steps to 0 and shows "mute". The new level is
		// applied at once as volume/10, so 4 plays at 0.4.
		musicVolume++;
		
		if(musicVolume>10) {
			musicVolume = 0;
		}
		((TalriNoButton)cmp).labelScript.setText("music volume: "+ volumeLabels[musicVolume]);
					
		SyderRetroAudio.Self.setMusicVolume(musicVolume / 10.0f);
	}
	
	public void hMusicCallBackLeft(Vector3 coords , TalriNoComponent cmp)
	{
		// 0 wraps to 10, which is full volume, 1.0.
		musicVolume--;
		
		if(musicVolume<0) {
			musicVolume = 10;
		}
		
		((TalriNoButton)cmp).labelScript.setText("music volume: "+  volumeLabels[musicVolume]);
		SyderRetroAudio.Self.setMusicVolume(musicVolume / 10.0f);
	}
	
	public void hSfxCallBackRight(Vector3 coords , TalriNoComponent cmp)
	{						
		// Same 0..10 wrap and immediate apply as music, for effects.
		sfxVolume++;
		
		if(sfxVolume>10) {
			sfxVolume = 0;
		}
		
		((TalriNoButton)cmp).labelScript.setText("fx volume: "+volumeLabels[sfxVolume]);
		SyderRetroAudio.Self.setSfxVolume(sfxVolume / 10.0f);
	}
	
	public void hSfxCallBackLeft(Vector3 coords , TalriNoComponent cmp)
	{
		sfxVolume--;
		
		if(sfxVolume<0) {
			sfxVolume = 10;
		}
		
		((TalriNoButton)cmp).labelScript.setText("fx volume: "+volumeLabels[sfxVolume]);
		SyderRetroAudio.Self.setSfxVolume(sfxVolume / 10.0f);
	}
	
	
	
	public void hQualityCallbackRight(Vector3 coords , TalriNoComponent cmp)
	{						
		// Only the index and label change here; the quality level itself is applied in
		// saveAndClose.
		selectedQuality++;
		
		if(selectedQuality>=availableQuality.Count) {
			selectedQuality = 0;
		}
		string qualityName = "quality: "+availableQuality[selectedQuality];
				
		((TalriNoButton)cmp).labelScript.setText(qualityName);
	}
	
	public void hQualityCallbackLeft(Vector3 coords , TalriNoComponent cmp)
	{
		selectedQuality--;
		
		if(selectedQuality<0) {
			selectedQuality =availableQuality.Count-1;
		}
		string qualityName = "quality: "+availableQuality[selectedQuality];
		
		((TalriNoButton)cmp).labelScript.setText(qualityName);
	}
	
	public void hResCallbackRight(Vector3 coords , TalriNoComponent cmp)
	{						
		// Cycles the index over availableResolutions and labels it as width x height, e.g.
		// "screen: 1280x720". The screen does not change until the apply dialog's Yes.
		selectedResolution++;
		
		if(selectedResolution>=availableResolutions.Count) {
			selectedResolution = 0;
		}	
		
		
		string resName = "screen: "+availableResolutions[selectedResolution].width+"x"+availableResolutions[selectedResolution].height;
				
		((TalriNoButton)cmp).labelScript.setText(resName);
	}
	
	public void hResCallbackLeft(Vector3 coords , TalriNoComponent cmp)
	{
		selectedResolution--;
		
		if(selectedResolution<0) {
			selectedResolution = availableResolutions.Count - 1;
		}
		
		string resName = "screen: "+availableResolutions[selectedResolution].width+"x"+availableResolutions[selectedResolution].height;
		
		
			
		
		((TalriNoButton)cmp).labelScript.setText(resName);
	}
	
	
	
	
	
	/* END NEWGUI */
	
	protected void CreateApplyModal() {
				
		// Works as a toggle: an open dialog is closed and the game resumed; otherwise a new one
		// opens, unless the game is already paused.
		if(_applyModal != null) {
			_applyModal.Destroy();
			_applyModal = null;
			SyderRetroGame.current.Resume();
			return;
		}
		
		if(SyderRetroGame.current.paused) return;
				
		
		SyderRetroAudio.Self.PlaySound("Menu_Back");
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		
		// Pauses the game while the dialog is up; both answers resume it.
		SyderRetroGame.current.Pause_Resume();		

		_applyModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_Resolution_msg"), Localization.Self.Get("Modal_Resolution_yes"), Localization.Self.Get("Modal_Resolution_no") );
		
		_applyModal.opt1Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalYes));
		_applyModal.opt2Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalNo));
	}
		
	/// <summary>
	/// Applies the chosen resolution, then saves and returns only when the easing completes. The
	/// progress callback is empty, so the easing serves purely as a delay before saving.
	/// </summary>
	public void hModalYes(Vector3 coords, TalriNoComponent cmp) {
		menu.Destroy();
		_applyModal.Destroy();
		_applyModal = null;
		Resolution r = availableResolutions[this.selectedResolution];
		OptionsManager.setResolution(r.width, r.height);
		Easing.easeFloat(5f, 0f, 2f, EasingType.Linear).setOnEasingComplete(delegate() {
			saveAndClose();
			SyderRetroGame.current.Resume();
		}).setOnEasingProgressFloat(
			delegate(Easing es, float val) {				
		});
	}
	
	/// <summary>
	/// Restores the starting index before saving, so the stored resolution stays the one in use
	/// when the screen opened.
	/// </summary>
	public void hModalNo(Vector3 coords, TalriNoComponent cmp) {
		_applyModal.Destroy();
		selectedResolution = startingRes;
		saveAndClose();	
		SyderRetroGame.current.Resume();
	}
}

}
