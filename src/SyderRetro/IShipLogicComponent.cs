namespace SyderRetro
{
	/// <summary>
	/// A part of a ship's logic: weapons, shields, modifiers, pings, ramps.
	/// </summary>
	public interface IShipLogicComponent
	{
	}
}
