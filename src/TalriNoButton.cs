/*
 * Builds a button from a frame panel and a text label placed inside it, using padding and
 * alignment from the "Button" skin. onSkinChange reapplies padding and skin to both children, and
 * onComponentChange copies the button's size to the frame. The frame is set as master component,
 * with its own click gathering turned off.
 */
using UnityEngine;

public class TalriNoButton : TalriNoComponent { 
	public TalriNoPanel panelScript;
	public TalriNoLabel labelScript;
	
	public static TalriNoButton create(string name, string btntext, int x, int y, int w, int h) {
		return create (name, btntext, x, y, w, h, null, Align.Top, Align.Left);
	}
	
	public static TalriNoButton create(string name, string btntext, int x, int y, int w, int h, TalriNoComponent parentComponent) {
		return create (name, btntext, x, y, w, h, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNoButton create(string name, string btntext, int x, int y, int w, int h, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign) {
		GameObject parent = new GameObject();
		TalriNo talrino = TalriNo.instance ();
		TalriNoButton c = parent.AddComponent("TalriNoButton") as TalriNoButton;
		
		c.setName(name);
		c.attachTransform = c.transform;
		c.register(parentComponent);
		
		TalriNoSkin buttonSkin = talrino.getSkin ("Button");
		c.panelScript = TalriNoPanel.create (name + "_frame", 0, 0, w, h, c, Align.Top, Align.Left);
		c.labelScript = TalriNoLabel.create(name + "_label", btntext, buttonSkin.textHorizontalPadding, buttonSkin.textVerticalPadding, c.panelScript, buttonSkin.textVerticalAlign, buttonSkin.textHorizontalAlign);
		
		
		c.w = w;
		c.h = h;
		c.x = x;
		c.y = y;
		c.verticalAlign = verticalAlign;
		c.horizontalAlign = horizontalAlign;
		// Looked up again by name after creation, so the names must stay unique in TalriNo or
		// another component is returned.
		c.panelScript=TalriNo.instance().getComponent(c.name + "_frame") as TalriNoPanel;
		c.labelScript=TalriNo.instance().getComponent(c.name + "_label") as TalriNoLabel;
		c.setSkin ("Button");
		
		c.panelScript.gatherClicks = false;
		c.masterComponent = c.panelScript;
		c.talrino = talrino;
		return c;
	}
	
	/// <summary>
	/// Label offsets are taken from the new skin's padding before both children are re-skinned with
	/// the same skin name.
	/// </summary>
	public override void onSkinChange (string skinName)
	{
		labelScript.x = skin.textHorizontalPadding;
		labelScript.y = skin.textVerticalPadding;
		labelScript.setSkin(skinName);
		panelScript.setSkin(skinName);
	}
	
	public override void onComponentChange () {
		// panelScript stays null until create assigns it, so calls made before then do nothing.
		// After that, the frame matches the button's size and the label is refreshed.
		if (panelScript) {
			panelScript.w = this.w;
			panelScript.h = this.h;
			labelScript.refresh();
		}
	}
}
