using UnityEngine;

/// <summary>
/// A line of text; its TextMesh shows what setText gave it. A label made without a size is as big as its
/// parent (the screen at the root): its alignments and offsets place that box, and the text sits in the box
/// where setAlignment says, else where its skin says, else by the label's own alignments.
/// </summary>
public class TalriNoLabel : TalriNoComponent
{
	/// <summary>
	/// The text as the caller keeps it; setText shows it.
	/// </summary>
	public string text = string.Empty;
	
	public TextMesh textMesh;
	protected float _fontScale = 1f;
	protected Align? _textVerticalAlign;
	protected Align? _textHorizontalAlign;
	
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
		// A label shows text; the clicks go to what is under it.
		c.gatherClicks = false;
		c.setText(text);
		c.placeText();
		return c;
	}
	
	protected override Vector2 box
	{
		get
		{
			return _w == 0 && _h == 0 ? new Vector2(parentWidth, parentHeight) : base.box;
		}
	}
	
	protected Align textVerticalAlign
	{
		get
		{
			return _textVerticalAlign ?? (skin.textVerticalAlignSpecified ? skin.textVerticalAlign : verticalAlign);
		}
	}
	
	protected Align textHorizontalAlign
	{
		get
		{
			return _textHorizontalAlign ?? (skin.textHorizontalAlignSpecified ? skin.textHorizontalAlign : horizontalAlign);
		}
	}
	
	/// <summary>
	/// The text's point in the box: its corner, edge middle or centre, as the text alignments choose.
	/// </summary>
	protected override Vector2 pivot
	{
		get
		{
			Vector2 size = box;
			return new Vector2(Fraction(textHorizontalAlign) * size.x, Fraction(textVerticalAlign) * size.y);
		}
	}
	
	protected static float Fraction(Align align)
	{
		return align == Align.Middle ? 0.5f : align == Align.Right || align == Align.Bottom ? 1f : 0f;
	}
	
	/// <summary>
	/// Anchors the TextMesh at its point in the box.
	/// </summary>
	protected void placeText()
	{
		int row = textVerticalAlign == Align.Middle ? 1 : textVerticalAlign == Align.Bottom ? 2 : 0;
		int column = textHorizontalAlign == Align.Middle ? 1 : textHorizontalAlign == Align.Right ? 2 : 0;
		textMesh.anchor = (TextAnchor)(row * 3 + column);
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
		_textVerticalAlign = verticalAlign;
		_textHorizontalAlign = horizontalAlign;
		Changed();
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
		Changed();
	}
	
	public override void onComponentChange()
	{
		if(textMesh != null)
		{
			placeText();
		}
	}
}
