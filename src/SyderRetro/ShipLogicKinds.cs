/*
 * Declares empty subclasses of EnemyLogicShip and FriendlyLogicShip, one per ship kind, so that
 * each kind exists as its own type name. Having no members, each one behaves exactly like its base
 * class. Renaming one changes the type name that defs and the matching view classes must use.
 */
namespace SyderRetro
{
	// One logic class per ship kind: a ship def's LogicClass names one, and its view is the class of the same kind
	// (EnemyLogicShip_Mine is shown by EnemyViewShip_Mine). They add nothing to the ship's logic.

	public class EnemyLogicShip_AmgarrBeamTurret : EnemyLogicShip {}
	public class EnemyLogicShip_AmgarrBullTurret : EnemyLogicShip {}
	public class EnemyLogicShip_AmgarrGrinder : EnemyLogicShip {}
	public class EnemyLogicShip_AmgarrGrinderBully : EnemyLogicShip {}
	public class EnemyLogicShip_AmgarrStinger : EnemyLogicShip {}
	public class EnemyLogicShip_AsteroidAmigdala : EnemyLogicShip {}
	public class EnemyLogicShip_AsteroidPlatform : EnemyLogicShip {}
	public class EnemyLogicShip_AsteroidTondo : EnemyLogicShip {}
	public class EnemyLogicShip_BlobSpore : EnemyLogicShip {}
	public class EnemyLogicShip_Boss01Enemy : EnemyLogicShip {}
	public class EnemyLogicShip_CannonTurret : EnemyLogicShip {}
	public class EnemyLogicShip_CommandBridge : EnemyLogicShip {}
	public class EnemyLogicShip_DartEnemy : EnemyLogicShip {}
	public class EnemyLogicShip_Explosion : EnemyLogicShip {}
	public class EnemyLogicShip_GrayFrontGuns : EnemyLogicShip {}
	public class EnemyLogicShip_GrayTurret : EnemyLogicShip {}
	public class EnemyLogicShip_JellySpore : EnemyLogicShip {}
	public class EnemyLogicShip_MagTurret : EnemyLogicShip {}
	public class EnemyLogicShip_Mine : EnemyLogicShip {}
	public class EnemyLogicShip_MuleEnemy : EnemyLogicShip {}
	public class EnemyLogicShip_PirateCannonTurret : EnemyLogicShip {}
	public class EnemyLogicShip_SaucerScout : EnemyLogicShip {}
	public class EnemyLogicShip_SpikeSpore : EnemyLogicShip {}
	public class EnemyLogicShip_Tick : EnemyLogicShip {}
	public class EnemyLogicShip_Vortex : EnemyLogicShip {}
	public class EnemyLogicShip_WaspEnemy : EnemyLogicShip {}

	/// <summary>
	/// The friendly classes are separate types from the enemy ones with similar names, such as
	/// CannonTurret, CommandBridge and MagTurret. A def chooses a side by naming the exact class.
	/// </summary>
	public class FriendlyLogicShip_Boss01 : FriendlyLogicShip {}
	public class FriendlyLogicShip_CannonTurret : FriendlyLogicShip {}
	public class FriendlyLogicShip_CommandBridge : FriendlyLogicShip {}
	public class FriendlyLogicShip_MagTurret : FriendlyLogicShip {}
}
