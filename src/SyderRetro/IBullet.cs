using telvaTro.Pools;

namespace SyderRetro
{
	/// <summary>
	/// A pooled bullet.
	/// </summary>
	public interface IBullet : IPoolable
	{
	}
}
