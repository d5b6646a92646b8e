/*
 * Two-option modal dialog built from GUI3D gadgets placed in screen pixels. It has a scale-9
 * background strip, an upper-cased message with a typing effect, and two option texts at one
 * quarter and three quarters of the screen width. Each piece is created without a parent and then
 * attached to the current GUI layer. The options get a collider and a SyderButtonScript, which
 * callers read through opt1Button and opt2Button. Destroy removes all four gadgets.
 */
using UnityEngine;

namespace SyderRetro
{  

public class ModalDialogueBox2
{
	protected telvaTro.GUI3D.GUI3DScale9 _backGround;

	public telvaTro.GUI3D.GUI3DTextPrefab msgText;
	public telvaTro.GUI3D.GUI3DTextPrefab opt1Text;
	public telvaTro.GUI3D.GUI3DTextPrefab opt2Text;

	public SyderButtonScript opt1Button;
	public SyderButtonScript opt2Button;

	public ModalDialogueBox2(string msg, string opt1, string opt2)
	{
		// Screen3D is set up first because the background's border size reads
		// SCREEN3D.scaleFactor.
		telvaTro.GUI3D.GUI3DGadget.InitializeScreen3D();
		_backGround = telvaTro.GUI3D.GUI3DGadget.CreateScale9("Box_Background",
							ResourcesManager.Self.LoadGUITexture("emptybar"),
							new Rect(10,10,44,44),
				   			0.01f * telvaTro.GUI3D.GUI3DGadget.SCREEN3D.scaleFactor.magnitude,
							new Vector3(0,0,0),
							Vector3.zero,
							Vector3.one,
							null);

		_backGround.GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
		_backGround.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Strip at mid-height minus 80, a third of the screen wide and 60 high; on 1280x720 that
		// is (0, 280, 426.67, 60).
		_backGround.Set2DRect(new Rect(0,Screen.height/2 - 80,Screen.width/3f,60));

		msgText = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Title_text",
																	"DefaultTextCenter",
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	msg.ToUpper());

		msgText.GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
		msgText.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// The message sits at mid-height minus 40 and the options at mid-height plus 40, so 80
		// pixels separate them.
		msgText.Set2DPosition(new Vector2(Screen.width/2,Screen.height/2 - 40));
		msgText.GameObject.transform.localScale = GUI3DCommonFactory.GetFontSize(7.5f);

		msgText.Initialize();
		msgText.GameObject.AddComponent<TextTypingFxScript>();

		opt1Text = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Title_opt1",
																	"DefaultTextCenter",
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	opt1);

		opt1Text.GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
		opt1Text.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Integer quarter width; opt2 uses three quarters, so on a 1280-wide screen they sit at
		// 320 and 960.
		opt1Text.Set2DPosition(new Vector2(Screen.width/4,Screen.height/2 + 40));
		opt1Text.GameObject.transform.localScale = GUI3DCommonFactory.GetFontSize(11);

		opt1Text.Initialize();
		// A BoxCollider added this way sizes itself to the text's renderer bounds, giving the
		// option object a hit area for the button script added below.
		opt1Text.GameObject.AddComponent<BoxCollider>();

		opt2Text = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Title_opt2",
																	"DefaultTextCenter",
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	opt2);

		opt2Text.GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
		opt2Text.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		opt2Text.Set2DPosition(new Vector2(Screen.width/4*3,Screen.height/2 + 40));
		opt2Text.GameObject.transform.localScale = GUI3DCommonFactory.GetFontSize(11);

		opt2Text.Initialize();
		opt2Text.GameObject.AddComponent<BoxCollider>();


		// A fixed queue of 7000, with the three texts at 7001, draws the dialog above gadgets on
		// lower queues and keeps its texts over its own background.
		_backGround.GameObject.renderer.material.renderQueue = 7000;
		msgText.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue + 1;
		opt1Text.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue + 1;
		opt2Text.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue + 1;

		opt1Button = opt1Text.GameObject.AddComponent<SyderButtonScript>();
		opt2Button = opt2Text.GameObject.AddComponent<SyderButtonScript>();

		opt1Button.firstSelected = true;

	}

	public void Destroy()
	{
		_backGround.Destroy();
		msgText.Destroy();
		opt1Text.Destroy();
		opt2Text.Destroy();
	}

}
}
