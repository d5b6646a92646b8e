namespace telvaTro.Services
{
	/// <summary>
	/// Marks an object kept in ApplicationManager.Services.
	/// </summary>
	public interface IService
	{
	}
}
