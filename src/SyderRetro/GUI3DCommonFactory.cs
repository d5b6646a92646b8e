/*
 * Static helpers that build screen GUI elements from named prefabs. The aligned text helpers all
 * funnel into TextBase, where the prefab name picks the alignment. TextBase creates the text,
 * parents it to the current GUI layer, places it in screen pixels and scales it with GetFontSize,
 * then runs Initialize and MakeBorders. Title and BottomCenterText upper-case their message and
 * add a typing effect. BackGroundFrame builds a scale-9 frame drawn behind other items, and the 2D
 * variants make GUIText objects placed in viewport coordinates, with no borders.
 */
using UnityEngine;

namespace SyderRetro
{
	
public class GUI3DCommonFactory
{

	/// <summary>
	/// Divisor shared by every GetFontSize result, so raising it shrinks all text made here.
	/// </summary>
	public static float FONTFACTOR = 10;
	public static telvaTro.GUI3D.GUI3DTextPrefab TextMiddleRight(float x, float y, float size, string msg)
	{
		return TextBase(x,y,size,msg,"DefaultTextCenterRight");
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab TextMiddleLeft(float x, float y, float size, string msg)
	{
		return TextBase(x,y,size,msg,"DefaultTextCenterLeft");
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab TextCenter(float x, float y, float size, string msg)
	{
		return TextBase(x,y,size,msg,"DefaultTextCenter");
	}

	public static Vector3 GetFontSize(float size)
	{
		// The scale shrinks as size grows and grows with the camera field of view. With fov 60 and
		// size 6, 6*64/60 = 6.4, and 1/10/6.4 gives a uniform scale of 0.015625.
		return Vector3.one / FONTFACTOR / (size*64 / Camera.main.fov);
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab TextBase(float x, float y, float size, string msg, string prefabName)
	{
		telvaTro.GUI3D.GUI3DTextPrefab tp = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Default_text",
																	prefabName,
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	msg);
		tp.GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
		tp.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		tp.Set2DPosition(new Vector2(x,y));
		tp.GameObject.transform.localScale = GetFontSize(size);

		tp.Initialize();
		// Borders are cloned from the object as it stands, so this runs after positioning, scaling
		// and Initialize.
		tp.MakeBorders();

		return tp;
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab Title(string msg)
	{
		// With a zero offset the title sits at one twentieth of the screen height.
		return Title(msg, 0.0f);
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab Title(string msg, float yOffset)
	{
		telvaTro.GUI3D.GUI3DTextPrefab title = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Title_text",
																	"DefaultTextCenter",
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	msg.ToUpper());
		// On a 720-pixel-high screen 720/20 = 36, so a yOffset of 10 gives y 26. Screen.width/2 is
		// integer division. Unlike TextBase, the title is not reparented to the GUI layer.
		title.Set2DPosition(new Vector2(Screen.width/2, (Screen.height/20.0f) - yOffset));
		title.GameObject.transform.localScale = GetFontSize(6);
		title.Initialize();
		title.GameObject.AddComponent<TextTypingFxScript>();
		title.MakeBorders();

		return title;
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab BottomCenterText(string msg)
	{

		telvaTro.GUI3D.GUI3DTextPrefab bottomText = telvaTro.GUI3D.GUI3DTextPrefab.CreateTextPrefab("Title_text",
																	"DefaultTextCenter",
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	msg.ToUpper());
		// Centred horizontally, 70 pixels short of the screen height, for example y 650 on a
		// 720-pixel-high screen.
		bottomText.Set2DPosition(new Vector2(Screen.width/2, (Screen.height) - 70));
		bottomText.GameObject.transform.localScale = GetFontSize(6);
		bottomText.Initialize();
		bottomText.GameObject.AddComponent<TextTypingFxScript>();
		bottomText.MakeBorders();

		return bottomText;
	}

	public static telvaTro.GUI3D.IGUIScale9 BackGroundFrame(Rect rect, telvaTro.GUI3D.GUI3DGadget parent)
	{

		Texture2D frame;
 		frame = ResourcesManager.Self.LoadGUITexture("bgframe");

		telvaTro.GUI3D.GUI3DScale9GL _backGround = telvaTro.GUI3D.GUI3DGadget.CreateScale9GL("S9_Background",
																			frame,
																			new Rect(4,4,9,9),
				   											telvaTro.GUI3D.GUI3DGadget.SCREEN3D.scale9BorderFactor,
																			new Vector3(0,0,0),
																			Vector3.zero,
																			Vector3.one,
																			parent);

		_backGround.GameObject.transform.localPosition=Vector3.zero;
		_backGround.GameObject.transform.localRotation = Quaternion.Euler(0,0,0);
		// Width and height are divided by three before Set2DRect, so a 300x150 rect becomes
		// 100x50. x and y pass through unchanged.
		_backGround.Set2DRect(new Rect(rect.x, rect.y, rect.width/3, rect.height/3));
		// Assigns Scale to itself, so its setter runs again with the current value after the rect
		// change.
		_backGround.Scale = _backGround.Scale;

		// Lowering the render queue by 10 draws the frame before items left on the original queue,
		// which keeps it behind them.
		_backGround.GameObject.renderer.material.renderQueue-=10;

		return _backGround;
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab2D TextCenter2D(float x, float y, float size, string msg)
	{
		return TextBase2D(x,y,size,msg,"DefaultTextCenter2D");
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab2D TextMiddleRight2D(float x, float y, float size, string msg)
	{
		return TextBase2D(x,y,size,msg,"DefaultTextCenterRight2D");
	}

	public static telvaTro.GUI3D.GUI3DTextPrefab2D TextBase2D(float x, float y, float size, string msg, string prefabName)
	{
		telvaTro.GUI3D.GUI3DTextPrefab2D tp = telvaTro.GUI3D.GUI3DTextPrefab2D.CreateTextPrefab("Default_text",
																	prefabName,
																	Vector3.zero,
																	Vector3.zero,
																	Vector3.one,
																	null,
																	msg);
		tp.GameObject.name = "GUITextContainer";
		tp.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// Converts pixel coordinates, with y counted from the top, into viewport units. For
		// example, x 320 and y 120 on a 640x480 camera give (0.5, 0.75).
		tp.GameObject.transform.position = new Vector3(x / Camera.main.pixelWidth, 1 - y / Camera.main.pixelHeight, 0);
		tp.GameObject.transform.localScale = Vector3.one;
		tp.GameObject.layer = LayerMask.NameToLayer("GUI");

		tp.Initialize();

		return tp;
	}


}

}
