namespace SyderRetro
{
	/// <summary>
	/// The credits screen; Back returns to the main menu it came from.
	/// </summary>
	public class SyderRetroLogicState_Credits : SyderRetroLogicState
	{
		public SyderRetroLogicState_Credits(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Initialize()
		{
			base.Initialize();
			_parentGamelogic.metrics.Credits();
		}

	}
}
