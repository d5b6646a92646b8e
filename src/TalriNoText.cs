/*
 * Builds a text field from a framed panel and a left-aligned label inside it. The label holds the
 * text, so getText and type read and write it there. masterComponent points at the panel, and
 * neither child gathers clicks. Focus is handed to TalriNo, with hasfocus set as well.
 */
using UnityEngine;

/// <summary>
/// A text field: while it has the focus it takes what is typed, Backspace deletes, and Enter raises
/// "onPressEnter".
/// </summary>
public class TalriNoText : TalriNoComponent
{
	public TalriNoPanel panelScript;
	public TalriNoLabel labelScript;
	public int maxChars = 32;
	public bool hasfocus = false;
	
	public static TalriNoText create(string name, string text, int x, int y, int w, int h, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		TalriNoText c = build<TalriNoText>(name, parentComponent, x, y, w, h, verticalAlign, horizontalAlign, false);
		c.panelScript = TalriNoPanel.create(name + "_frame", 0, 0, w, h, c);
		c.panelScript.gatherClicks = false;
		c.labelScript = TalriNoLabel.create(name + "_label", text, 8, 0, c.panelScript, Align.Middle, Align.Left);
		c.labelScript.gatherClicks = false;
		c.masterComponent = c.panelScript;
		return c;
	}
	
	public string getText()
	{
		return labelScript.text;
	}
	
	public void setFocus()
	{
		hasfocus = true;
		TalriNo.instance().focus(this);
	}
	
	public void focus(TalriNoComponent component)
	{
		// Casts to TalriNoText, so any other kind of component is passed on as null.
		TalriNo.instance().focus(component as TalriNoText);
	}
	
	/// <summary>
	/// Takes the characters typed this frame.
	/// </summary>
	public void type(string typed)
	{
		// A held Return fires the event before anything typed this frame is added, and the label
		// is not updated.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			fire("onPressEnter", Input.mousePosition);
			return;
		}
		string text = labelScript.text;
		foreach(char c in typed)
		{
			if(c == '\b')
			{
				// Backspace on an empty text does nothing.
				text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
			}
			else if(c == '\n' || c == '\r')
			{
				// A newline commits the text so far and fires the event. Any characters after it
				// in the same frame are dropped.
				labelScript.setText(text);
				fire("onPressEnter", Input.mousePosition);
				return;
			}
			else if(text.Length < maxChars)
			{
				text += c;
			}
		}
		labelScript.setText(text);
	}
	
	public override void onSkinChange(string skinName)
	{
		panelScript.setSkin(skinName);
		labelScript.setSkin(skinName);
	}
}
