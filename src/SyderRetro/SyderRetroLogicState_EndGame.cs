namespace SyderRetro
{
	/// <summary>
	/// The end of the campaign, reached from a level script by name.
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
		}
	}
}
