using UnityEngine;

namespace telvaTro.GUI3D
{
	/// <summary>
	/// A nine-slice textured frame: the border keeps its size (border pixels times borderScale) whatever the
	/// frame's scale.
	/// </summary>
	public class GUI3DScale9 : GUI3DGadget, IGUIScale9
	{
		public Rect border;
		public float borderScale;
		
		public GUI3DScale9(Rect border, float borderScale)
		{
			this.border = border;
			this.borderScale = borderScale;
		}
	}
	
	/// <summary>
	/// The same frame drawn with GL.
	/// </summary>
	public class GUI3DScale9GL : GUI3DScale9
	{
		public GUI3DScale9GL(Rect border, float borderScale) : base(border, borderScale)
		{
		}
	}
}
