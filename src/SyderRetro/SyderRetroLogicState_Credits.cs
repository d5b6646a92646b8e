namespace SyderRetro
{
	/// <summary>
	/// The credits screen; Back returns to the main menu.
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
		
		public override void Back()
		{
			Change(new SyderRetroLogicState_MainMenu(_parentGamelogic));
		}
	}
}
