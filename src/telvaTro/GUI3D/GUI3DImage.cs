namespace telvaTro.GUI3D
{
	/// <summary>
	/// A textured quad.
	/// </summary>
	public class GUI3DImage : GUI3DGadget
	{
	}
}
