namespace SyderRetro
{
	/// <summary>
	/// An enemy: its death scores its Points for the player and charges the player's bomb.
	/// </summary>
	public class EnemyLogicShip : GenericLogicShip
	{
		/// <summary>
		/// Adds the points, times the config's multiplier, to the player's BombCharge; a full charge gives bombs.
		/// </summary>
		public void AddBombChargeToPlayer(float points)
		{
			Player player = SyderRetroGame.current.logic.player;
			if(player == null || player.ship == null)
			{
				return;
			}
			SyderRetroConfig config = SyderRetroDef.Self.Config;
			AttributeLogic charge = player.ship.attributes.GetAttribute("BombCharge");
			charge.floatValue += points * config.BombChargeOnPointMultiplier;
			if(charge.floatValue >= charge.def.maxFloatValue)
			{
				charge.floatValue = charge.def.minFloatValue;
				AttributeLogic bombs = player.ship.attributes.GetAttribute("BombNumber");
				bombs.floatValue = UnityEngine.Mathf.Min(bombs.floatValue + config.BombChargeOnNumberOfBomb, config.BombMaxNumber);
			}
		}
		
		/// <summary>
		/// The ship's Points, times the level's PointsMultiplier bonus, go to the level score.
		/// </summary>
		protected override void OnDeath()
		{
			float points = attributes.GetFloat("Points", 0);
			float multiplier = 1 + SyderRetroStats.Self.GetLevelStat("PointsMultiplier").floatValue;
			if(points > 0 && !(this is FriendlyLogicShip))
			{
				SyderRetroStats.Self.LevelStatAdd("Points", points * multiplier);
				RaisePointsUp(points, multiplier);
			}
			DestroyShip();
		}
	}
}
