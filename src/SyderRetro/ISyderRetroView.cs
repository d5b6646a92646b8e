namespace SyderRetro
{
	/// <summary>
	/// A view object, updated and destroyed by its owner.
	/// </summary>
	public interface ISyderRetroView
	{
		void Update();
		void Destroy();
	}
}
