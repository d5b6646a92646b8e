namespace telvaTro.Pools
{
	/// <summary>
	/// An object a Pool makes once, then hands out and takes back.
	/// </summary>
	public interface IPoolable
	{
		void Initialize();
		void Activate();
		void Release();
	}
}
