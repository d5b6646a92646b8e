namespace telvaTro.XMLScript
{
	/// <summary>
	/// Resolves an object name used by a script; null when the name is not its own.
	/// </summary>
	public interface IScriptExternalLocator
	{
		object GetObject(string objectName);
	}
}
