/*
 * Builds a single enemy energy bar: a background panel holding a fill panel and a centered frame.
 * setHealth then sets the fill's width from a fraction.
 */
using UnityEngine;

public class SimpleEnergyBar : TalriNoComponent { 
	public TalriNoPanel energyBar;
	public TalriNoPanel energyBarBG;
	public static int barSize = 166;
	
	public static SimpleEnergyBar create(string name, int x, int y)
	{
		return create (name, x, y, null, Align.Top, Align.Left);
	}
	
	public static SimpleEnergyBar create(string name, int x, int y, TalriNoComponent parentComponent)
	{
		return create (name, x, y, parentComponent, Align.Top, Align.Left);
	}
	
	public static SimpleEnergyBar create(string name, int x, int y, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign) {
		GameObject parent = new GameObject();
		TalriNo talrino = TalriNo.instance ();
		SimpleEnergyBar c = parent.AddComponent("SimpleEnergyBar") as SimpleEnergyBar;
		c.attachTransform = c.transform;
		c.setName(name);
		c.register(parentComponent);
		
		// Offset uses this class's barSize, but width uses TalriNoPlayerStatus.barSize; both are
		// 166 now and can drift apart if either is changed.
		c.energyBarBG = TalriNoPanel.create (name + "_energyBarBG", barSize + 16, 19, TalriNoPlayerStatus.barSize,  32, c);
		c.energyBar = TalriNoPanel.create (name + "_energyBar",0, 0, TalriNoPlayerStatus.barSize,  32, c.energyBarBG, Align.Middle, Align.Left);
		
		// The frame is 32 wider and twice as tall as the bar and is centered on the background.
		// Its zorder is raised by 5 from its default.
		TalriNoPanel frame=TalriNoPanel.create (name + "_energyBar_Frame",0, 0, TalriNoPlayerStatus.barSize+32,64 , c.energyBarBG,Align.Middle,Align.Middle);
		frame.setSkin ("BarFrameSimple");
		frame.zorder+=5;
		c.energyBarBG.setSkin ("HealthBar_BG_enemy");
		c.energyBar.setSkin ("HealthBar_enemy");
		
		
		// The component's own size is fixed at 256x128, whatever barSize is.
		c.w = 256;
		c.h = 128;
		c.x = x;
		c.y = y;
		c.verticalAlign = verticalAlign;
		c.horizontalAlign = horizontalAlign;
		
		c.masterComponent = c;
		c.talrino = talrino;
		return c;
	}
	
	public void setHealth(float _health) {
		// Maps a 0..1 fraction to pixels, rounding up and keeping at least 1. For example, 0.5
		// gives 83, 0 gives 1, and 1.2 gives 200, which is clamped to 166.
		int health = Mathf.CeilToInt (_health * barSize);
		health = Mathf.Clamp (health, 1, barSize);
		energyBar.w = health;
	}
	
	
	public override void onSkinChange (string skinName)
	{
	}
}
