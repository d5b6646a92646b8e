namespace SyderRetro
{
	/// <summary>
	/// What carries weapons; bullets take its collision tag.
	/// </summary>
	public interface IWeaponable
	{
		string collisionTag { get; }
	}
}
