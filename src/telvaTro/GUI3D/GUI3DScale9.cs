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
		
		/// <summary>
		/// The size of the frame's middle part once the borders are taken out.
		/// </summary>
		public Vector2 innerSize
		{
			get
			{
				Vector3 scale = Scale;
				return new Vector2(Mathf.Max(0, scale.x - (border.x + border.width) * borderScale), Mathf.Max(0, scale.y - (border.y + border.height) * borderScale));
			}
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
