/*
 * Builds the player HUD with a health bar and an energy bar. Each bar is a background panel
 * holding a fill panel, a larger centered frame, and two right-aligned labels for a name and an
 * "x" count. The setters replace label text or resize a fill panel from a 0..1 fraction, and
 * barSize is the full fill width for both bars.
 */
using UnityEngine;

public class TalriNoPlayerStatus : TalriNoComponent { 
	public TalriNoPanel energyBar;
	public TalriNoPanel energyBarBG;
	public TalriNoPanel healthBar;
	public TalriNoPanel healthBarBG;
	private TalriNoLabel shipName;
	private TalriNoLabel specialName;
	private TalriNoLabel healthMul;
	private TalriNoLabel specialMul;
	public static int barSize = 166;
	
	public static TalriNoPlayerStatus create(string name, int x, int y)
	{
		return create (name, x, y, null, Align.Top, Align.Left);
	}
	
	public static TalriNoPlayerStatus create(string name, int x, int y, TalriNoComponent parentComponent)
	{
		return create (name, x, y, parentComponent, Align.Top, Align.Left);
	}
	
	public static TalriNoPlayerStatus create(string name, int x, int y, TalriNoComponent parentComponent, Align verticalAlign, Align horizontalAlign) {
		GameObject parent = new GameObject();
		TalriNo talrino = TalriNo.instance ();
		TalriNoPlayerStatus c = parent.AddComponent("TalriNoPlayerStatus") as TalriNoPlayerStatus;
		
		c.attachTransform = c.transform;
		c.setName(name);
		c.register(parentComponent);
		
		// The energy bar is offset by barSize + 16 = 182 along x and by 19 along y, while the
		// health bar sits at 0,0.
		c.energyBarBG = TalriNoPanel.create (name + "_energyBarBG",barSize + 16, 19, barSize, 64, c);
		c.energyBar = TalriNoPanel.create (name + "_energyBar",0, 0, barSize, 64, c.energyBarBG);
		// Frames are 40 wider than the bar and 128 tall, centered on their background, with zorder
		// raised by 5.
		TalriNoPanel energyFrame=TalriNoPanel.create (name + "_energyBar_Frame",0, 0, barSize+40, 128, c.energyBarBG,Align.Middle,Align.Middle);
		energyFrame.setSkin ("BarFrame");
		energyFrame.zorder+=5;
		c.healthBarBG = TalriNoPanel.create (name + "_healthBarBG",0, 0, barSize, 64, c);
		c.healthBar = TalriNoPanel.create (name + "_healthBar",0, 0, barSize, 64, c.healthBarBG);
		TalriNoPanel healthFrame=TalriNoPanel.create (name + "_healthBar_Frame",0, 0, barSize+40, 128, c.healthBarBG,Align.Middle,Align.Middle);
		healthFrame.setSkin ("BarFrame");
		healthFrame.zorder+=5;
		c.healthBarBG.setSkin ("HealthBar_BG");
		c.healthBar.setSkin ("HealthBar");
		c.energyBarBG.setSkin ("PowerBar_BG");
		c.energyBar.setSkin ("PowerBar");
		
		// Both labels are anchored to the background's top-right: names use the 16 skin and counts
		// the 32 skin. They show "---" and "x2" until set.
		c.shipName=TalriNoLabel.create(name+"_shipname","---",30,-11,c.healthBarBG, Align.Top, Align.Right);
		c.shipName.setSkin("karnivore16");
		c.shipName.setAlignment(Align.Top, Align.Right);
		
		c.healthMul=TalriNoLabel.create(name+"_hmul","x2",-17,-28,c.healthBarBG, Align.Top, Align.Right);
		c.healthMul.setSkin("karnivore32");
		c.healthMul.setAlignment(Align.Top, Align.Right);
		
		c.specialName=TalriNoLabel.create(name+"_specialname","---",30,-11,c.energyBarBG, Align.Top, Align.Right);
		c.specialName.setSkin("karnivore16");
		c.specialName.setAlignment(Align.Top, Align.Right);
		
		c.specialMul=TalriNoLabel.create(name+"_smul","x2",-17,-28,c.energyBarBG, Align.Top, Align.Right);
		c.specialMul.setSkin("karnivore32");
		c.specialMul.setAlignment(Align.Top, Align.Right);
		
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
	
	public void setShipName(string name) {
		shipName.setText(name);
	}
	
	public void setSpecialName(string name) {
		specialName.setText(name);
	}
	
	/// <summary>
	/// Builds the count text by concatenation, so 3 gives "x3" and -1 gives "x-1".
	/// </summary>
	public void setShipNum(int num) {
		healthMul.setText("x"+num);
	}
	
	public void setSpecialNum(int num) {
		specialMul.setText("x"+num);
	}
	
	public void setPower(float _energy) {
		// Rounds up and keeps at least 1 pixel. For example, 0.25 gives ceil(41.5) = 42, 0 gives
		// 1, and anything above 1 gives 166.
		int energy = Mathf.CeilToInt (_energy * barSize);
		energy = Mathf.Clamp (energy, 1, barSize);
		energyBar.w = energy;
	}
	
	public void setHealth(float _health) {
		// Uses the same mapping as setPower, applied to the health fill.
		int health = Mathf.CeilToInt (_health * barSize);
		health = Mathf.Clamp (health, 1, barSize);
		healthBar.w = health;
	}
	
	public override void onSkinChange (string skinName)
	{
	}
}
