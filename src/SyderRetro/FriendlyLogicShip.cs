namespace SyderRetro
{
	/// <summary>
	/// A ship on the player's side, made by waves like the enemies.
	/// </summary>
	public class FriendlyLogicShip : EnemyLogicShip
	{
	}
}
