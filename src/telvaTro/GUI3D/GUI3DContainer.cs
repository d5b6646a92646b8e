namespace telvaTro.GUI3D
{
	/// <summary>
	/// An empty gadget that groups others.
	/// </summary>
	public class GUI3DContainer : GUI3DGadget
	{
	}
}
