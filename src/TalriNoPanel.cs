/*
 * A panel is made by three create overloads that all lead to build with its final flag set to
 * true. The shorter overloads default to no parent and top-left alignment. When the skin changes,
 * the material takes the skin's texture from Resources, and a skin with no texture name leaves the
 * current texture in place.
 */
using UnityEngine;

/// <summary>
/// A rectangle drawn with its skin's texture; other components are put in it.
/// </summary>
public class TalriNoPanel : TalriNoComponent
{
	public static TalriNoPanel create(string name, int x, int y, int w, int h)
	{
		return create(name, x, y, w, h, null, Align.Top, Align.Left);
	}
	
	public static TalriNoPanel create(string name, int x, int y, int w, int h, TalriNoComponent parentComponent)
	{
		return create(name, x, y, w, h, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNoPanel create(string name, int x, int y, int w, int h, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		return build<TalriNoPanel>(name, parentComponent, x, y, w, h, verticalAlign, horizontalAlign, true);
	}
	
	public override void onSkinChange(string skinName)
	{
		if(!string.IsNullOrEmpty(skin.textureName))
		{
			// If Resources.Load finds no texture it returns null, and the material is then left
			// with no texture.
			renderer.material.mainTexture = Resources.Load(skin.textureName, typeof(Texture2D)) as Texture2D;
		}
	}
}
