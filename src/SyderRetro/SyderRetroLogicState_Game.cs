using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Plays the level named LEVELNAME: the level logic is made when the state starts and stopped when it ends.
	/// </summary>
	public class SyderRetroLogicState_Game : SyderRetroLogicState
	{
		public static string LEVELNAME = string.Empty;
		
		protected LevelLogic _level;
		
		public SyderRetroLogicState_Game(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public LevelLogic level
		{
			get
			{
				return _level;
			}
		}
		
		public override void Initialize()
		{
			base.Initialize();
			_level = LevelLogic.CreateFromXML(LEVELNAME);
			if(_parentGamelogic.player != null && _parentGamelogic.player.ship != null)
			{
				_parentGamelogic.metrics.InitGame(LEVELNAME, _parentGamelogic.player.ship.Def.ID);
				// The ship enters with its own weapons, and those it won in the level before.
				_parentGamelogic.player.ship.SetupDefComponents();
				SyderRetroStats.Self.LoadPowerUpState(LEVELNAME);
			}
			LevelDef levelDef = SyderRetroDef.Self.GetLevelDef(LEVELNAME);
			if(!string.IsNullOrEmpty(levelDef.Music))
			{
				SyderRetroAudio.Self.PlayMusic(levelDef.Music);
			}
		}
		
		/// <summary>
		/// Each LifeUpPointsNumberTrigger of the points charged gives the player a life.
		/// </summary>
		public override void Update()
		{
			base.Update();
			AttributeLogic charge = SyderRetroStats.Self.GetLevelStat("LifeUpCharge");
			float trigger = SyderRetroOptions.currentDifficulty.LifeUpPointsNumberTrigger;
			if(trigger > 0 && charge.floatValue >= trigger)
			{
				charge.floatValue -= trigger;
				SyderRetroStats.Self.GetLevelStat("LifeNumber").floatValue += 1;
			}
		}
		
		public override void Destroy()
		{
			ApplicationManager.Stop(_level);
			base.Destroy();
		}
		
		/// <summary>
		/// Asks, as Escape does in the level, whether to leave the mission.
		/// </summary>
		public override void Back()
		{
			SyderRetroViewState_Game view = SyderRetroGame.current.view.StateManager.Current as SyderRetroViewState_Game;
			if(isCurrent && view != null)
			{
				view.CreateBackToMenuModal();
			}
		}
	}
}
