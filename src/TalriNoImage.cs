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
	
	public static TalriNoImage create(string name, Texture texture, int x, int y, int w, int h, TalriNoComponent parentComponent)
	{
		return create(name, texture, x, y, w, h, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNoImage create(string name, Texture texture, int x, int y, int w, int h, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		TalriNoImage c = build<TalriNoImage>(name, parentComponent, x, y, w, h, verticalAlign, horizontalAlign, true);
		c.texture = texture;
		c.renderer.material.mainTexture = texture;
		return c;
	}
}
