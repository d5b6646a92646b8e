namespace SyderRetro
{
	/// <summary>
	/// The leaderboards; Back returns to the main menu, whatever led here.
	/// </summary>
	public class SyderRetroLogicState_LeaderBoard : SyderRetroLogicState
	{
		/// <summary>
		/// The answer to the score just sent, shown instead of loading the table.
		/// </summary>
		public static LeaderBoardResponse LastScoreSubmissionResponse;
		
		public SyderRetroLogicState_LeaderBoard(SyderRetroLogic parentGameLogic) : base(parentGameLogic)
		{
		}
		
		public override void Back()
		{
			if(isCurrent)
			{
				Change(new SyderRetroLogicState_MainMenu(_parentGamelogic));
			}
		}
	}
}
