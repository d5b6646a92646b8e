namespace SyderRetro
{
	/// <summary>
	/// The end of the campaign, reached from a level script by name: the match stats go into the global ones,
	/// which are saved.
	/// </summary>
	public class SyderRetroLogicState_EndGame : SyderRetroLogicState
	{
		public SyderRetroLogicState_EndGame(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();
			_parentGamelogic.metrics.EndGame();
			SyderRetroStats.Self.DumpMatchStatsToGlobalStatsAdding();
			SyderRetroStats.Self.SaveGlobalStats();
		}
	}
}
