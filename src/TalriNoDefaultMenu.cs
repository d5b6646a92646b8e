using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A titled column of buttons at the left of the screen, its right half left for what the menu shows, in its
/// own group. The buttons are selectable with the keyboard: Up and Down move, OK clicks, Left and Right run the
/// row's own handlers.
/// </summary>
public class TalriNoDefaultMenu : ITalriNoDefaultMenu
{
	public const int BUTTON_WIDTH = 420;
	public const int BUTTON_HEIGHT = 48;
	public const int BUTTON_SPACING = 8;
	public const int TITLE_HEIGHT = 80;
	public const int LEFT_MARGIN = 64;
	
	private static int _count = 0;
	
	protected string _group;
	
	public static ITalriNoDefaultMenu Create(string title, List<MenuButton> items)
	{
		TalriNoDefaultMenu menu = new TalriNoDefaultMenu();
		menu._group = "DefaultMenu" + (++_count);
		int height = TITLE_HEIGHT + items.Count * (BUTTON_HEIGHT + BUTTON_SPACING);
		TalriNoPanel panel = TalriNoPanel.create(menu._group + ".panel", LEFT_MARGIN, 0, BUTTON_WIDTH, height, null, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Left);
		panel.gatherClicks = false;
		panel.setSkin("PanelSimple");
		TalriNoLabel titleLabel = TalriNoLabel.create(menu._group + ".title", title, 0, 16, panel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
		titleLabel.setSkin("MiddleTitle");
		titleLabel.gatherClicks = false;
		for(int i = 0; i < items.Count; i++)
		{
			MenuButton item = items[i];
			TalriNoButton button = TalriNoButton.create(menu._group + ".button" + i, item.text, 0, TITLE_HEIGHT + i * (BUTTON_HEIGHT + BUTTON_SPACING), BUTTON_WIDTH, BUTTON_HEIGHT, panel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
			button.tagString = item.tag;
			if(item.onClick != null)
			{
				button.registerDelegate("onMouseUp", item.onClick);
			}
			telvaTro.Accessibiliy.AccessibilityManager.Self.Add(button, i == 0, item.onLeft, item.onRight);
		}
		return menu;
	}
	
	/// <summary>
	/// Removes the menu; a second call does nothing.
	/// </summary>
	public void Destroy()
	{
		TalriNo.instance().destroyGui(_group);
	}
}
