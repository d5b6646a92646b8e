/*
 * Shows the final score and a name field after a level, and submits the score to the leaderboard.
 * Pressing Enter with a non-blank name opens a yes/no dialog and slides the panel up. Yes resumes
 * the game, sends a LeaderBoardScore through LeaderBoardManager's data provider and slides the
 * panel off screen. The response callback stores the result and opens the leaderboard for the
 * level just played. No, or Escape at any time, drops the dialog, resumes and returns to the main
 * menu.
 */
using UnityEngine;
using telvaTro.GUI3D;
using telvaTro.Tools;

namespace SyderRetro {
public class SyderRetroViewState_SendScore : SyderRetroViewState
{	
	protected TalriNoPanel 	_mainPanel;
	
	protected TalriNoLabel 	_scoreLabel;
	protected TalriNoLabel 	_insertNameLabel;
	protected TalriNoText 	_insertNameTextField;
	protected ModalDialogueBox2NEWGUI	_sendScoreModal;

	/// <summary>
	/// Prefix for every GUI element name created here, and the name Destroy passes to destroyGui.
	/// </summary>
	protected string 		_guiName = "SendScore";
	
	
	public SyderRetroViewState_SendScore(SyderRetroView parentGameView):base(parentGameView)
	{
	}
	
	/// <summary>
	/// The name entry GUI is built during container setup, and the level outro transition is
	/// removed at the same time.
	/// </summary>
	protected override void SetUpViewContainer() {
		base.SetUpViewContainer();
		CreateInsertNameGUI();
		TalriNo.instance().destroyGui("LevelOutroTransition");
	}
	
	public override void Update()
	{
		base.Update();
		
		// Escape leaves without submitting. The dialog is destroyed only if open, but Resume is
		// called either way.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(_sendScoreModal != null) _sendScoreModal.Destroy();
			_sendScoreModal =null;
			
			SyderRetroGame.current.Resume();
			logic.Change(new SyderRetroLogicState_MainMenu(SyderRetroGame.current.logic));	
		}
		
		
		
	}
	
	protected void CreateInsertNameGUI() {
		_mainPanel = TalriNoPanel.create(_guiName + ".mainPanel",0,0 ,Screen.width, Screen.height);
		_mainPanel.setSkin("Empty");
		
		
		// The score is zero-padded to eight digits, e.g. 1234 shows as "00001234".
		_scoreLabel = TalriNoLabel.create(_guiName + ".score", string.Format("{0:00000000}",GetLastGlobalScore()),0,-264,_mainPanel, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
		_scoreLabel.setSkin("karnivore64Middle");
		_scoreLabel.setColor(new Color(1.0f,1.0f,1.0f,1.0f));
		_scoreLabel.setFontSize(48);				
		_scoreLabel.zorder = 1001;
		
		
		_insertNameLabel = TalriNoLabel.create(_guiName + ".label", Localization.Self.Get("InsertName"),0,-128,_mainPanel, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
		_insertNameLabel.setSkin("karnivore64Middle");
		_insertNameLabel.setColor(new Color(1.0f,1.0f,1.0f,1.0f));
		_insertNameLabel.setFontSize(48);			
		_insertNameLabel.zorder = 1001;
		
		_insertNameTextField = TalriNoText.create(	_guiName + ".textField", 
													OptionsManager.getPlayerName(), 
													0,
													0,
													800,
													64,
													_mainPanel, 
													TalriNoComponent.Align.Middle, 
													TalriNoComponent.Align.Middle);
		_insertNameTextField.setSkin("StandardTextField");
		// Names are capped at 14 characters; the field is prefilled with the stored player name.
		_insertNameTextField.maxChars = 14;
		_insertNameTextField.zorder = 1001;
		_insertNameTextField.registerDelegate("onPressEnter",new TalriNoComponent.TalriNoEvent(this.hTextField));
		
		// The same three focus calls are repeated in hTextField when a blank name is rejected.
		_insertNameTextField.setFocus();
		_insertNameTextField.hasfocus = true;
		_insertNameTextField.focus(_insertNameTextField);
	}
	
	

	
	public void hTextField(Vector3 pos, TalriNoComponent cmp) {		
		// A name made only of whitespace is rejected: focus returns to the field and nothing else
		// happens.
		if(string.IsNullOrEmpty(_insertNameTextField.getText().Trim())) {
			_insertNameTextField.setFocus();
			_insertNameTextField.hasfocus=true;
			_insertNameTextField.focus(_insertNameTextField);
			
			return;
			
		}
		
		CreateSendScoreModal();
		
		
		// Slides the panel from 0 up by a third of the screen height, e.g. to -360 on a 1080-pixel
		// screen; the null check guards each progress callback.
		Easing.easeFloat(0, -Screen.height/3f, 1, EasingType.Linear).setOnEasingProgressFloat(
			delegate(Easing es, float val) {
				if(_mainPanel != null) {
					_mainPanel.y = (int)val;
				}
			}
		);
	}
	
	/// <summary>
	/// The submitted name is trimmed, the table comes from the last played level's definition and
	/// the ship name from the player's ship; ResponseSaveScore runs when the provider answers.
	/// </summary>
	protected void RequestSaveScore() {
		
		CreateConnectingFeedback();

		LeaderBoardScore lbs = new LeaderBoardScore();
		lbs.playerName = this._insertNameTextField.getText().Trim();
		lbs.table = this.GetLeaderBoardName();
		lbs.points = this.GetLastGlobalScore();
		lbs.shipName = this.GetLastShipName();
		
		LeaderBoardManager.Self.dataProvider.Save(lbs, new LBReponseCallback(this.ResponseSaveScore));
	}
	
	public void ResponseSaveScore(LeaderBoardResponse lbr)
	{
		DestroyConnectingFeedback();
		// The response is kept in a static for the leaderboard state, and the leaderboard is
		// pointed at the level just played.
		SyderRetroLogicState_LeaderBoard.LastScoreSubmissionResponse=lbr;
		
		SyderRetroViewState_LeaderBoard.LEVELNAME = SyderRetroLogicState_Game.LEVELNAME;
		
		logic.Change(new SyderRetroLogicState_LeaderBoard(SyderRetroGame.current.logic));			
	}
	
	protected string GetLeaderBoardName() {
		return SyderRetroDef.Self.GetLevelDef(SyderRetroLogicState_Game.LEVELNAME).LeaderBoardTable;
	}
	
	protected int GetLastGlobalScore() {
	    // The player's global score is cast to int for display and submission.
	    return (int)SyderRetroGame.current.logic.player.currentGlobalScore;
	}
	
	protected string GetLastShipName() {
		return SyderRetroGame.current.logic.player.ship.shipDef.Info.FullName;
	}
	
	public override void Destroy ()
	{	    
		TalriNo.instance().destroyGui(_guiName);
		base.Destroy ();
	}
	
	
	
	
	
	/// <summary>
	/// Toggles like the other dialogs: closes and resumes if open, otherwise opens unless the game
	/// is paused. Its yes/no labels reuse the quit dialog's strings.
	/// </summary>
	protected void CreateSendScoreModal() {
				
		if(_sendScoreModal != null) {
			_sendScoreModal.Destroy();
			_sendScoreModal = null;
			SyderRetroGame.current.Resume();
			return;
		}
		
		if(SyderRetroGame.current.paused) return;
				
		
		SyderRetroAudio.Self.PlaySound("Menu_Back");
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		
		SyderRetroGame.current.Pause_Resume();		

		_sendScoreModal = new ModalDialogueBox2NEWGUI(Localization.Self.Get("Modal_SendScore_msg"), Localization.Self.Get("Modal_SureToQuit_yes"), Localization.Self.Get("Modal_SureToQuit_no"));
		
		_sendScoreModal.opt1Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalYes));
		_sendScoreModal.opt2Button.registerDelegate("onMouseUp",new TalriNoComponent.TalriNoEvent(this.hModalNo));
	}
	
	/// <summary>
	/// Clears the dialog and resumes before sending, then slides the panel from its current y up by
	/// a full screen height.
	/// </summary>
	public void hModalYes(Vector3 coords, TalriNoComponent cmp) {
		_sendScoreModal.Destroy();
		_sendScoreModal =null;
		SyderRetroGame.current.Resume();
		
		this.RequestSaveScore();
		
		if(_mainPanel != null) {
		
			Easing.easeFloat(_mainPanel.y, -Screen.height, 1, EasingType.Linear).setOnEasingProgressFloat(
				delegate(Easing es, float val) {
					if(_mainPanel != null) {
						_mainPanel.y = (int)val;
					}
			});
		}
	}
	
	/// <summary>
	/// Declining skips submission and returns to the main menu.
	/// </summary>
	public void hModalNo(Vector3 coords, TalriNoComponent cmp) {
		_sendScoreModal.Destroy();
		_sendScoreModal =null;
		
		SyderRetroGame.current.Resume();
		
		logic.Change(new SyderRetroLogicState_MainMenu(SyderRetroGame.current.logic));	
	}
}

}
