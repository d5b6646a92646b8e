namespace SyderRetro
{
	/// <summary>
	/// The scene's environment; only named by an alias so far.
	/// </summary>
	public class Environment
	{
	}
}
