namespace SyderRetro
{
	/// <summary>
	/// The level's intro; its view plays it and then starts the game state.
	/// </summary>
	public class SyderRetroLogicState_LevelIntro : SyderRetroLogicState
	{
		public SyderRetroLogicState_LevelIntro(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
	}
}
