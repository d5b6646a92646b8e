namespace telvaTro.GUI3D
{
	/// <summary>
	/// A nine-slice frame, whatever draws it.
	/// </summary>
	public interface IGUIScale9
	{
	}
}
