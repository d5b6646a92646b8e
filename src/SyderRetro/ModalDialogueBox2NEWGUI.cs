/*
 * The window starts at xpos, off the left edge, with every renderer hidden. After a 0.1-second
 * linear ease completes, a 0.5-second InOutQuintic ease moves window.x from xpos to 0 and
 * re-enables the renderers on each step. The buttons and label are children of the window, so they
 * travel with it. Destroy passes TalriNo the "Modal" name, which begins every element name created
 * here.
 */
using UnityEngine;
using telvaTro.GUI3D;

namespace SyderRetro
{
/// <summary>
/// Two-choice modal using the TalriNo window system; it slides in from the left after a short
/// delay.
/// </summary>
public class ModalDialogueBox2NEWGUI
{
	public TalriNoButton opt1Button;
	public TalriNoButton opt2Button;
	public TalriNoWindow window;
	public TalriNoLabel text;

	public ModalDialogueBox2NEWGUI(string msg, string opt1, string opt2)
	{
		GUI3DGadget.InitializeScreen3D();

		// Half the screen plus half of the 640-pixel window, for example -960 on a 1280-wide
		// screen; with middle alignment, this puts the window's right edge at the screen's left
		// edge.
		int xpos = -(Screen.width/2 + 320);

		window = TalriNoWindow.create("Modal.modalWindow", string.Empty, xpos, 0, 640, 280, true, null, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
		window.setSkin("ModalWindow");

		
		text = TalriNoLabel.create("Modal.modalText", msg, 0, -80, window, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
		text.setSkin("ModalWindowText");

		opt1Button = TalriNoButton.create("Modal.modalBt1", opt1,32,32,200,128, window, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Left);
		opt1Button.setSkin("ButtonSimple");
		// Only the first button is marked as the initial selection.
		opt1Button.gameObject.AddComponent<SyderButtonNEWGUIScript>().firstSelected = true;

		opt2Button = TalriNoButton.create("Modal.modalBt2", opt2,32,32,200,128, window, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Right);
		opt2Button.setSkin("ButtonSimple");
		opt2Button.gameObject.AddComponent<SyderButtonNEWGUIScript>();

		window.Update();

		// The renderers stay off through the 0.1-second delay; the progress callback below turns
		// them back on.
		EnableRenderers(false);
		Easing.easeFloat(0,1,0.1f, EasingType.Linear).setOnEasingComplete(delegate(){

			Easing.easeFloat(xpos,0,0.5f, EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es, float val){
				// Skips the update if window is null by the time the ease runs.
				if(window!=null)
				{	
					// Rounded because window.x takes whole pixels.
					window.x = Mathf.RoundToInt(val);
					EnableRenderers(true);
				}
			});
	

		});
	}

	protected void EnableRenderers(bool toggled)
	{
		window.panelScript.renderer.enabled = toggled;
		opt1Button.panelScript.renderer.enabled = toggled;
		opt1Button.labelScript.renderer.enabled = toggled;
		opt2Button.panelScript.renderer.enabled = toggled;
		opt2Button.labelScript.renderer.enabled = toggled;
		text.renderer.enabled = toggled;
	}

	public void Destroy()
	{
		TalriNo.instance().destroyGui("Modal");
	}

}

}
