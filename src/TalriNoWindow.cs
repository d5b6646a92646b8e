using UnityEngine;

/// <summary>
/// A framed panel with a title. A modal window takes the clicks of all it covers.
/// </summary>
public class TalriNoWindow : TalriNoComponent
{
	public TalriNoPanel panelScript;
	public TalriNoLabel titleScript;
	public bool modal;
	
	public static TalriNoWindow create(string name, string title, int x, int y, int w, int h, bool modal, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign)
	{
		TalriNoWindow c = build<TalriNoWindow>(name, parentComponent, x, y, w, h, verticalAlign, horizontalAlign, false);
		c.modal = modal;
		if(modal)
		{
			// Drawn, with all it holds, above the screen it covers.
			c.zorder += 1000;
		}
		c.panelScript = TalriNoPanel.create(name + "_frame", 0, 0, w, h, c);
		c.panelScript.gatherClicks = false;
		c.titleScript = TalriNoLabel.create(name + "_title", title, 16, 8, c.panelScript);
		c.titleScript.gatherClicks = false;
		// A modal window swallows the clicks on what lies below it.
		c.gatherClicks = modal;
		c.masterComponent = c.panelScript;
		return c;
	}
	
	public override void onSkinChange(string skinName)
	{
		panelScript.setSkin(skinName);
	}
	
	public override void onComponentChange()
	{
		if(panelScript)
		{
			panelScript.w = w;
			panelScript.h = h;
		}
	}
}
