namespace telvaTro.Pools
{
	/// <summary>
	/// An object a Pool hands out and takes back.
	/// </summary>
	public interface IPoolable
	{
		void Activate();
		void Release();
	}
}
