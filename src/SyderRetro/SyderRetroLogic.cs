/*
 * The game's top-level logic. It owns the player and a metrics reporter, and uses the StateManager
 * inherited from Stateable to move the game between states: preloader, level intro, gameplay and
 * win or lose outros. The constructor starts metrics and achievements, then calls Initialize,
 * which enters the preloader state. Update then drives the current state each frame. The
 * level-flow methods first write static level or state names on the state classes, then ask the
 * current state to change, so the next state can read those names. Most win and lose paths pause
 * the level timeline, schedule an outro after a delay of 2 and destroy the in-game HUD.
 */
using UnityEngine;
using System;
using telvaTro.Processes;
using telvaTro.States;

namespace SyderRetro
{
	public class SyderRetroLogic : Stateable, ISyderRetroLogic, IProcess
	{
		/// <summary>
		/// Listeners on onChangeState receive this logic instance; DispatchChangeState raises it
		/// only when at least one listener is attached.
		/// </summary>
		public delegate void LogicEvent(SyderRetroLogic logic);
		
		public LogicEvent onChangeState;
		
		protected SyderRetroGame _parentGame;
		protected Player _player;
		public SyderRetroLogicMetric _metrics = new SyderRetroLogicMetric();
		
		public SyderRetroLogic (SyderRetroGame game)
		{
			_parentGame = game;
			
			// The metrics are reached through the property, which returns the field initialised at
			// declaration, so they exist before the constructor body runs.
			metrics.InitApplication();
			
			metrics.InitEvilPlayer();
			
			AchievementsManager.Self.StartGlobal();
			
			// Initialize runs last, so the preloader state starts only after metrics and
			// achievements are set up.
			Initialize();
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		public SyderRetroGame parentGame
		{
			get
			{
				return _parentGame;
			}
		}
		
		public Player player
		{
			get
			{
				return _player;
			}
			set
			{
				_player = value;
			}
		}
		
		public SyderRetroLogicMetric metrics
		{
			get
			{
				return _metrics;
			}
		}
		
		public override void Initialize ()
		{
			base.Initialize ();
			Trace.Log("::Initialize SyderRetroLogic");
			StateManager.Change(new SyderRetroLogicState_PreLoader(this));
		}
		
		public void Update ()
		{
			StateManager.Update();
		}
		
		public void Destroy ()
		{
			
		}
		
		public bool IsDelay(string val)
		{
			// Returns true for every argument.
			return true;
		}
		
		public void DispatchChangeState()
		{
			if(onChangeState!=null)
			{
				onChangeState(this);
			}
		}
		
		public void NewGame()
		{
			NewGame(SyderRetroDef.Self.Config.StartLevelName);
		}
		
		public void NewGameSelectingLevelFromLEVELNAME()
		{
			// Restarts with whatever LEVELNAME already holds, for example a level set earlier by
			// ChangeLevel.
			NewGame(SyderRetroLogicState_Game.LEVELNAME);
		}
		
		public void NewGame(string levelName)
		{
			// LEVELNAME must be written before the intro state is built, because later states read
			// the level from it.
			SyderRetroLogicState_Game.LEVELNAME = levelName;
			// A null LevelDef is accepted; the start lives then come from the config alone.
			SyderRetroStats.Self.SetUpPlayerShipAttributesForNewGame(SyderRetroDef.Self.GetLevelDef(levelName));
			((SyderRetroLogicState)StateManager.Current).Change(new SyderRetroLogicState_LevelIntro(this));
		}
		
		/// <summary>
		/// Unlike ChangeLevelWithIntro, this skips the intro and goes straight to the gameplay
		/// state.
		/// </summary>
		public void ChangeLevel(string levelName)
		{
			SyderRetroLogicState_Game.LEVELNAME = levelName;
			((SyderRetroLogicState)StateManager.Current).Change(new SyderRetroLogicState_Game(this));
		}
		
		public void ChangeLevelWithIntro(string levelName)
		{
			SyderRetroLogicState_Game.LEVELNAME = levelName;
			((SyderRetroLogicState)StateManager.Current).Change(new SyderRetroLogicState_LevelIntro(this));
		}
		
		public void Win (string nextLevelName)
		{
			if(LevelLogic.current!=null)
			{
				LevelLogic.current.timeLine.paused = true;
			}
			// The next level is unlocked right away, before the outro plays.
			SyderRetroStats.Self.UnlockLevel(nextLevelName);
				
			// The win outro reads NEXTLEVELNAME to know where to go next.
			SyderRetroLogicState_LevelOutro_Win.NEXTLEVELNAME = nextLevelName;
			
			((SyderRetroLogicState)StateManager.Current).ChangeDelay(typeof(SyderRetroLogicState_LevelOutro_Win),2);
			if(InGameHUD.current != null)
			{
				InGameHUD.current.Destroy();
			}
		}
		
		public void WinToState(string nextStateName)
		{
			// Builds the state type from its name; for example, "LevelOutro_Lose" becomes
			// SyderRetro.SyderRetroLogicState_LevelOutro_Lose. An unknown name yields null, and
			// then nothing happens.
			Type stateType = ReflectionUtils.GetTypeUsingAssembly("SyderRetro.SyderRetroLogicState_"+nextStateName,this);

			if(stateType != null)
			{
				if(LevelLogic.current!=null)
				{
					LevelLogic.current.timeLine.paused = true;
				}
				((SyderRetroLogicState)StateManager.Current).ChangeDelay(stateType,2);
				// Unlike Win, this resets the ship's per-level stats and unlocks no level.
				SyderRetroStats.Self.SetUpPlayerShipAttributesForNextLevel();
				if(InGameHUD.current != null)
				{
					InGameHUD.current.Destroy();
				}
			}	
		}
	    
		public void WinToStateImmediate(string nextStateName)
		{
			Type stateType = ReflectionUtils.GetTypeUsingAssembly("SyderRetro.SyderRetroLogicState_"+nextStateName,this);

			if(stateType != null)
			{
				// The state is built with this logic as its only constructor argument. There is no
				// pause, delay or HUD teardown on this path.
				SyderRetroLogicState state = (SyderRetroLogicState)Activator.CreateInstance(stateType,new object[]{this});
				((SyderRetroLogicState)StateManager.Current).Change(state);
			}	
		}
		
		public void WinToStateWithScore(string nextStateName)
		{
			if(LevelLogic.current!=null)
			{
				LevelLogic.current.timeLine.paused = true;
			}
				
			// The win outro reads NEXTSTATENAME and moves to that state instead of to a level.
			SyderRetroLogicState_LevelOutro_Win.NEXTSTATENAME = nextStateName;
			
			((SyderRetroLogicState)StateManager.Current).ChangeDelay(typeof(SyderRetroLogicState_LevelOutro_Win),2);
			if(InGameHUD.current != null)
			{
				InGameHUD.current.Destroy();
			}
		}
	    
		public void WinToNextLevel()
		{
			// The level after the one being played, in the current level folder.
			string nextLevelName = SyderRetroDef.Self.GetNextLevelName(SyderRetroDef.Self.GetLevelFolder(),SyderRetroLogicState_Game.LEVELNAME);
			Win(nextLevelName);
		}
		
		public void Lose ()
		{
			LoseDo();
		}
	    
		public void LoseAndDestroyPlayerShip ()
		{
			// Needs a current player ship view; the ship is destroyed before the lose flow starts.
			PlayerViewShip.current.logic.DestroyShip();
			Lose();
		}
		
		public void LoseDo ()
		{
			if(LevelLogic.current!=null)
			{
				LevelLogic.current.timeLine.paused = true;
			}
			
			((SyderRetroLogicState)StateManager.Current).ChangeDelay(typeof(SyderRetroLogicState_LevelOutro_Lose),2);
			
			// Health goes back to its default during the delay, before the lose outro begins.
			SyderRetroStats.Self.GetLevelStat("Health").RevertToDef();
			if(InGameHUD.current != null)
			{
				InGameHUD.current.Destroy();
			}
		}
		
		/// <summary>
		/// An unlocked achievement is kept with the preferences and told once; unlocking it again does nothing.
		/// </summary>
		public void UnlockAchievement(string achievementName)
		{
			string unlocked = PlayerPrefs.GetString("Achievements");
			// Names are matched whole against the comma-separated list. For example, with "A,B"
			// stored, "B" returns early and "C" stores "A,B,C".
			if(Array.IndexOf(unlocked.Split(','), achievementName) >= 0)
			{
				return;
			}
			// When nothing is stored yet, the name is written alone, so the list never starts with
			// a comma.
			PlayerPrefs.SetString("Achievements", unlocked == string.Empty ? achievementName : unlocked + "," + achievementName);
			Debug.Log("Achievement unlocked: " + achievementName);
		}
	}
}
