using UnityEngine;

/// <summary>
/// A line of text; its TextMesh shows what setText gave it.
/// </summary>
public class TalriNoLabel : TalriNoComponent
{
	/// <summary>
	/// The text as the caller keeps it; setText shows it.
	/// </summary>
	public string text = string.Empty;
	
	public TextMesh textMesh;
	protected float _fontScale = 1f;
	
	public static TalriNoLabel create(string name, string text, int x, int y)
	{
		return create(name, text, x, y, null, Align.Top, Align.Left);
	}
	
	public static TalriNoLabel create(string name, string text, int x, int y, TalriNoComponent parentComponent)
	{
		return create(name, text, x, y, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNoLabel create(string name, string text, int x, int y, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		TalriNoLabel c = build<TalriNoLabel>(name, parentComponent, x, y, 0, 0, verticalAlign, horizontalAlign, true);
		c.textMesh = c.gameObject.AddComponent<TextMesh>();
		c.setText(text);
		return c;
	}
	
	public void setText(string newText)
	{
		text = newText ?? string.Empty;
		textMesh.text = text;
	}
	
	/// <summary>
	/// Where the text sits in the label.
	/// </summary>
	public void setAlignment(Align verticalAlign, Align horizontalAlign)
	{
		this.verticalAlign = verticalAlign;
		this.horizontalAlign = horizontalAlign;
	}
	
	public void setFontScale(float scale)
	{
		_fontScale = scale;
		textMesh.characterSize = scale;
	}
	
	public void setFontSize(int size)
	{
		textMesh.fontSize = size;
	}
	
	public int fontSize
	{
		get
		{
			return textMesh.fontSize;
		}
		set
		{
			setFontSize(value);
		}
	}
	
	public override void setColor(Color color)
	{
		base.setColor(color);
		textMesh.color = color;
	}
	
	public override void onSkinChange(string skinName)
	{
		textMesh.color = skin.textColor;
		textMesh.fontSize = skin.fontSize;
	}
}
