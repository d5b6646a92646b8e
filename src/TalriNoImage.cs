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
		GameObject parent = new GameObject();
		TalriNoImage c = parent.AddComponent<TalriNoImage>();
		parent.AddComponent<MeshRenderer>();
		c.texture = texture;
		c.renderer.material.mainTexture = texture;
		c.setName(name);
		c.attachTransform = c.transform;
		c.register(parentComponent);
		c.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		return c;
	}
}
