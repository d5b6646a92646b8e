namespace telvaTro.Debug
{
	/// <summary>
	/// The framework's logger; only named by an alias so far.
	/// </summary>
	public class Logger
	{
	}
}
