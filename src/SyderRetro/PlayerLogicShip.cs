namespace SyderRetro
{
	/// <summary>
	/// The player's ship; its attributes are the level stats. When it dies the level is lost.
	/// </summary>
	public class PlayerLogicShip : GenericLogicShip
	{
		protected override void OnDeath()
		{
			if(SyderRetroGame.GODMODE)
			{
				return;
			}
			DestroyShip();
			if(SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
			{
				SyderRetroGame.current.logic.Lose();
			}
		}
	}
}
