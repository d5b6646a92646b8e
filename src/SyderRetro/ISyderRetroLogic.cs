namespace SyderRetro
{
	/// <summary>
	/// Marks the game's logic objects.
	/// </summary>
	public interface ISyderRetroLogic
	{
	}
}
