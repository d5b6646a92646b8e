namespace SyderRetro
{
	/// <summary>
	/// The match is lost: the match stats go into the global ones, which are saved.
	/// </summary>
	public class SyderRetroLogicState_GameOver : SyderRetroLogicState
	{
		public SyderRetroLogicState_GameOver(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();
			_parentGamelogic.metrics.GameOver(_parentGamelogic.player.ship.Def.ID);
			SyderRetroStats.Self.DumpMatchStatsToGlobalStatsAdding();
			SyderRetroStats.Self.SaveGlobalStats();
		}
	}
}
