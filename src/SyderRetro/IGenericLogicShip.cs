namespace SyderRetro
{
	/// <summary>
	/// Marks what can score points: ships and achievements.
	/// </summary>
	public interface IGenericLogicShip
	{
	}
}
