namespace telvaTro.XMLScript
{
	/// <summary>
	/// Marks an object that owns script instances.
	/// </summary>
	public interface IScriptable
	{
	}
}
