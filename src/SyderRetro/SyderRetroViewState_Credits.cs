/*
 * Builds the credits screen in Initialize, with every element under the Credits GUI group so that
 * Destroy removes it in one call. The Back button, Escape and the Back input button all hand
 * control to logic.Back.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SyderRetro {
/// <summary>
/// Credits view: the end-game screen's credit lines in a column, and a Back button; Escape and "Back" go back
/// too.
/// </summary>
public class SyderRetroViewState_Credits : SyderRetroViewState
{
	public const string GUI_GROUP = "Credits";
	
	public const int LINE_HEIGHT = 26;
	
	public SyderRetroViewState_Credits(SyderRetroView parentGameView):base(parentGameView)
	{
	}
	
	public override void Initialize()
	{
		telvaTro.Accessibiliy.AccessibilityManager.Self.Clear();
		base.Initialize();
		
		TalriNoLabel.create(GUI_GROUP + ".title", Localization.Self.Get("Menu_Credits"), 0, 24, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle).setSkin("MiddleTitle");
		int line = 0;
		foreach(string credit in SyderRetroViewState_EndGame.CreditLines())
		{
			foreach(string text in credit.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				TalriNoLabel.create(GUI_GROUP + ".line" + line, text, 0, 80 + line * LINE_HEIGHT, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle).setSkin("EndGameCredits");
				line++;
			}
		}
		
		// The button is 240 by 48, 32 pixels up from the bottom edge and centred, and it is marked
		// as the first selected control.
		TalriNoButton back = TalriNoButton.create(GUI_GROUP + ".back", Localization.Self.Get("Menu_Back"), 0, 32, 240, 48, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Middle);
		back.registerDelegate("onMouseUp", new TalriNoComponent.TalriNoEvent(this.hBackNEWGUI));
		back.gameObject.AddComponent<SyderButtonNEWGUIScript>().firstSelected = true;
	}
	
	public override void Update()
	{
		base.Update();
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Back"))
		{
			logic.Back();
		}
	}
	
	public override void Destroy()
	{
		TalriNo.instance().destroyGui(GUI_GROUP);
		base.Destroy();
	}
	
	public void hBackNEWGUI(Vector3 coords, TalriNoComponent cmp)
	{
		logic.Back();
	}
}

}
