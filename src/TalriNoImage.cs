using UnityEngine;

/// <summary>
/// A rectangle showing a texture.
/// </summary>
public class TalriNoImage : TalriNoComponent
{
	public Texture texture;
	
	public static TalriNoImage create(string name, Texture texture, int x, int y, int w, int h)
	{
		return create(name, texture, x, y, w, h, null, Align.Top, Align.Left);
	}
	
	/// <summary>
	/// An image put in a parent with no alignment is measured from the parent's top right corner, x leftwards
	/// (the outro's side pieces, L left of the bar and R right of it, and its badge row, which grows leftwards
	/// from the middle of a screen-wide panel, are laid out so).
	/// </summary>
	public static TalriNoImage create(string name, Texture texture, int x, int y, int w, int h, TalriNoComponent parentComponent)
	{
		return create(name, texture, x, y, w, h, parentComponent, Align.Top, Align.Right);
	}
	
	public static TalriNoImage create(string name, Texture texture, int x, int y, int w, int h, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		TalriNoImage c = build<TalriNoImage>(name, parentComponent, x, y, w, h, verticalAlign, horizontalAlign, true);
		c.texture = texture;
		c.renderer.material.mainTexture = texture;
		return c;
	}
}
